/*
 * Tears down and reloads the iOS image review page. Dispose detaches the handlers that the page
 * wired to the picture box, toolbar, adjust tool controller, current item and key handler. It also
 * releases timers, images and guide parameters, then forces a garbage collection. LoadFile first
 * finishes the previously shown item by saving its adjust parameters and filter mode. It then
 * re-reads the new item's file info, resolves its duplicate state, title, loupe state, custom
 * setting name and capability data, builds the initial image, requests the first edit image and
 * rebuilds the AppDelegate review menus. If file info or capability data cannot be obtained, it
 * shows an error dialog, marks the window deleted, closes it and returns false.
 */
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using ObjCRuntime;
using Photos;
using SkiaSharp;

using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Common;
using static LanveNor.Ui.Common.BusinessLogic;
using LanveNor.Ui.Common.Image.ImageProcess;
using LanveNor.Ui.Common.Image.ImageView;
using LanveNor.Ui.Common.PreferenceDataBacking;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms.Resources.strings;
using LanveNor.Ui.Guide;
using LanveNor.Ui.Utilities;
using static LanveNor.Common.LanveNorDefineID;

using static LanveNor.Ui.Forms.ReviewWindowController;
using static LanveNor.Ui.Common.CommonDefineID;
using LanveNor.Ui.View;
using LanveNor.Ui.Common.Output;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using System.IO;
using UIKit;

namespace LanveNor.Ui.Forms;

public partial class ReviewWindow : ContentPage, IWindowDelegate, LanveNor.Ui.Control.IToolbarItemValidation
{
    public void Dispose(bool disposing)
    {
        Console.WriteLine("ReviewWindowController.Dispose(" + disposing + ") " + this);
        if (_HandlerChangedTimer != null)
        {
            // An NSTimer that is still scheduled is invalidated first, so the run loop stops
            // firing it before the managed wrapper is disposed.
            if (_HandlerChangedTimer.IsValid)
            {
                _HandlerChangedTimer.Invalidate();
            }
            _HandlerChangedTimer.Dispose();
            _HandlerChangedTimer = null;
        }
        if (BaseImage != null)
        {
            BaseImage.Dispose();
            BaseImage = null;
        }


        // Unsubscribing here means a later handler change on the page no longer calls
        // ReviewWindow_HandlerChanged after teardown.
        HandlerChanged -= ReviewWindow_HandlerChanged;

        if (m_ResetProgresBarTimer != null)
        {
            m_ResetProgresBarTimer.Dispose();
            m_ResetProgresBarTimer = null;
        }

        if (m_loupeView != null)
        {
            m_loupeView.RemoveFromSuperview();
            if (m_loupeView != null)
            {
                m_loupeView.Dispose();
                m_loupeView = null;
            }
        }

        // The picture box handlers are detached before its image and CGImage are disposed, so no
        // picture-box event reaches this page once the image is gone.
        if (pictureBox != null)
        {
            pictureBox.MagnificationChanged -= HandleMagnificationChanged;
            pictureBox.FrameChanged -= HandlePictureFrameChanged;
            pictureBox.PictClick -= HandlePictureClicked;
            pictureBox.PictDragged -= HandlePictureDragged;
            pictureBox.ViewMouseMoved -= HandlePictureMouseMoved;
            pictureBox.ViewMouseEntered -= HandlePictureMouseEntered;
            pictureBox.ViewMouseExited -= HandlePictureMouseExited;
            pictureBox.PictOneClick -= HandlePictureBoxOneClicked;
            pictureBox.DispRectUpdated -= HandleDispRectChanged;
            pictureBox.pnlRulerLeft.HandleDraw -= pnlRulerLeft_Paint;
            pictureBox.pnlRulerUpper.HandleDraw -= pnlRulerUpper_Paint;

            pictureBox.Image.CGImage!.Dispose();
            pictureBox.Image.Dispose();

            pictureBox = null;
        }



        frmToolStripTop.ItemClicked -= HandleToolbarItemClicked;

        if (rvToolController != null)
        {
            rvToolController.FilterModeChanged -= HandleFilterModeChanged;
            rvToolController.BtnClicked -= HandleAdjustSaveClicked;
            rvToolController.LstChanged -= HandleAdjustLstChanged;
            rvToolController.SectionChanged -= HandleAdjustSectionChanged;
        }

        // m_baseImage is disposed under Utility.m_CritSecBaseImage, which serializes this with any
        // other code that locks the same object around the base image.
        lock (Utility.m_CritSecBaseImage)
        {
            if (m_baseImage != null)
            {
                m_baseImage.Dispose();
                m_baseImage = null;
            }
        }

        // For the state icons from here on, only the references are cleared; the images themselves
        // are not disposed in this method.
        if (m_imgBW != null)
        {
            m_imgBW = null;
        }

        if (m_imgMark != null)
        {
            m_imgMark = null;
        }

        if (m_imgLock != null)
        {
            m_imgLock = null;
        }

        if (m_imgNonBW != null)
        {
            m_imgNonBW = null;
        }

        if (m_imgNonMark != null)
        {
            m_imgNonMark = null;
        }

        if (m_imgNonLock != null)
        {
            m_imgNonLock = null;
        }

        // This pairs with the subscription made at the end of LoadFile, so the item stops
        // notifying a page that is going away.
        m_item.valueChanged -= item_valueChanged;

        HandleMoveForward -= MoveForward;
        HandleMoveBackward -= MoveBackward;

        HandlerBox.KeyPressed -= KeyDown;

        // Guide information is written to preferences before the guide parameters are disposed,
        // because afterwards the object is gone.
        m_GuideCtlParam.closeGuideInfoToPreference();
        m_GuideCtlParam.Dispose();
        m_GuideCtlParam = null;

        dropDnListAspect.ChangeAspectRatio -= ctmCmbAspectSetting1_ChangeAspectRatio;

        m_delegate = null;

        disposeAdjustParamForToneCurve();

        // The collection is forced last, after every reference above has been dropped.
        LanveNorUtility.garbageCollect();
    }

    /// <summary>
    /// Returns true when the item is shown, or false after an error dialog and closing the window.
    /// bReloadFlg decides whether the previous item's preferences are closed and its duplicate temp
    /// image deleted.
    /// </summary>
    public bool LoadFile(CtmListViewItem item, emumFileLoadFilterMode eFileLoadFilterMode, bool bReloadFlg = true)
    {
        // Zoom images belonging to the previously shown item are released before anything else is
        // loaded.
        if (ImageZoom != null)
        {
            ImageZoom.Dispose();
            ImageZoom = null;
        }
        if ((pictureBox != null) && (pictureBox.zoomImage != null))
        {
            pictureBox.zoomImage.Dispose();
            pictureBox.zoomImage = null;
        }

        m_QuickAdjustParam = null;

        if (bReloadFlg)
        {
            if (m_item != null)
            {
                closePreference();
                if (duplicateImage == DuplicateImage.Duplicate)
                {
                    BusinessLogic.deleteTempImage(m_item);
                }
            }
        }
        // The temporary input image for this window's ManageNumber is deleted whether or not
        // bReloadFlg is set.
        m_MP.delTempImputImageFile(ManageNumber);
        if (pictureBox.LoupeMode == ELoupeMode.E_LOUPE_MODE_ON)
        {
            ToggleDisplayLoupe(null);
        }

        // A non-null m_capability means an item was already loaded. Its editing is finalized and
        // its info entry refreshed at index ManageNumber - 1, so ManageNumber 1 maps to element 0.
        // The picker status and adjust parameters are then saved.
        if (m_capability != null)
        {

            m_MP.finalizeEditImageMain(m_capability, true, ManageNumber);
            m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[(ManageNumber) - 1].refreshReviewWindowInfoItem();
            LanveNorUtility.Log("************ after refreshReviewWindowInfoItem()");
            revParam.setPickerStatus(m_AdjustParam.eProcessMode, pictureBox.ePickerMode);
            BusinessLogic.saveAdjustParameters(m_AdjustParam, m_item, rvToolController.SelectedName);

            // The filter mode is kept in two preferences. X3F, X3I and both DNG process-6 types
            // write eX3F_FilterMode, while any other type, such as TIFF, writes eJT_FilterMode.
            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_X3F ||
                m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_X3I ||
                m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_DNG_FOR_PROCESS6 ||
                m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_DNG_FOR_PROCESS6BAYER)
            {
                AdjustPreference.eX3F_FilterMode = rvToolController.FilterMode;
            }
            else
            {
                AdjustPreference.eJT_FilterMode = rvToolController.FilterMode;
            }
        }

        if (m_item != null)
        {
            m_item.valueChanged -= item_valueChanged;
        }

        // The previous item's duplicate state is captured here, because duplicateImage is reset
        // below and the three "same" load modes carry it over to the new item.
        DuplicateImage localDuplicateImage = duplicateImage;

        ImageFileInfo pstImageFileInfo = null;
        // When a fresh file info comes back, it replaces the item's info but keeps the old
        // DuplicateImage flag and FileNameBase.
        EmReturn ret = m_MP.reReadFileInfoIfSkip(item.imageFileInfoItem.imageFileInfo, ref pstImageFileInfo, false);
        if (ret != EmReturn.OK)
        {
            LanveNorUtility.Log("************ E_ERRMSG_C_12 file:" + item.FileName);
            LanveNor.Ui.Common.ErrDialog.showErrDialog(E_ErrMsgID.E_ERRMSG_C_12);
            m_eDeleted = DeleteState.Deleted;
            // The native window is ordered out before MAUI closes it. m_eDeleted is already
            // Deleted, so the window state reads as closed.
            if (Window?.Handler?.PlatformView is UIKit.UIWindow nswindow)
                MacOSUtilsMgr.OrderOutWindow(nswindow);

            Application.Current.CloseWindow(Window);
            return false;
        }
        if (pstImageFileInfo != null)
        {
            pstImageFileInfo.DuplicateImage = item.imageFileInfoItem.imageFileInfo.DuplicateImage;
            pstImageFileInfo.FileNameBase = item.imageFileInfoItem.imageFileInfo.FileNameBase;
            item.imageFileInfoItem.imageFileInfo = pstImageFileInfo;
        }

        m_item = item;

        duplicateImage = DuplicateImage.Non;
        // For example, PIC_SAVE_SAME_JPEG_TIFF with a previous state of Duplicate keeps Duplicate
        // and sets the info flag to true. In the default case, a flag of false gives Unique.
        switch (eFileLoadFilterMode)
        {
            case emumFileLoadFilterMode.PIC_SAVE_SAME_JPEG_TIFF:
            case emumFileLoadFilterMode.PRE_REVIEW_MAIN_ROTATE_SAME:
            case emumFileLoadFilterMode.PRE_REVIEW_ROTATE_SAME_JPEGTIFF:
                duplicateImage = localDuplicateImage;
                m_item.imageFileInfoItem.imageFileInfo.DuplicateImage = (duplicateImage == DuplicateImage.Duplicate);
                break;
            default:
                if (m_item.imageFileInfoItem.imageFileInfo.DuplicateImage)
                {
                    duplicateImage = DuplicateImage.Duplicate;
                }
                else
                {
                    duplicateImage = DuplicateImage.Unique;
                }
                break;
        }

        // The colour palette is offered only for colour items; mono items turn it off.
        pictureBox.bColorPalette = !(m_item.Mono);
        m_eDeleted = DeleteState.Exist;

        string fileName = item.FileName;
        Window.Title = m_strTitlePrefix +
            NSUtility.LastPathComponent(fileName);

        m_GuideCtlParam.orgImage = null;

        updateRvToolsEnable(false);

        m_reviewWindowErrorClose = false;

        // The window stays in E_WIN_INVALID until the end of a successful load, where it becomes
        // E_WIN_NORMAL.
        m_FirstRequestDone = false;
        m_eRevWindowSts = E_RevWindowStatus.E_WIN_INVALID;

        BusinessLogic.isX3F(item);
        BusinessLogic.isX3I(item);
        BusinessLogic.isDNGProcess6(item, true);
        if (rvToolController != null)
        {
            // File types not listed here leave DisplayType as it was.
            switch (item.imageFileInfoItem.imageFileInfo.FileType)
            {
                case EmFileType.TYPE_X3F:
                    rvToolController.DisplayType = CtmHorizon3RadioButtonCell.Type.X3FMode;
                    break;
                case EmFileType.TYPE_X3I:
                    rvToolController.DisplayType = CtmHorizon3RadioButtonCell.Type.X3IMode;
                    break;
                case EmFileType.TYPE_JPEG:
                    rvToolController.DisplayType = CtmHorizon3RadioButtonCell.Type.JPEGMode;
                    break;
                case EmFileType.TYPE_DNG_FOR_PROCESS6:
                case EmFileType.TYPE_DNG_FOR_PROCESS6BAYER:
                    rvToolController.DisplayType = CtmHorizon3RadioButtonCell.Type.DNGProcess6Mode;
                    break;
                case EmFileType.TYPE_TIFF:
                    rvToolController.DisplayType = CtmHorizon3RadioButtonCell.Type.TIFFMode;
                    break;
            }
        }


        EmFilterMode initEmFilterMode = EmFilterMode.EM_FILTER_MODE_INVALID;
        // The initial filter mode is resolved from the item, the load mode and the current adjust
        // parameters, with fine detail passed as the fallback.
        EmFilterMode eInitFltMode = BusinessLogic.InitFilterMode(m_item, ref initEmFilterMode, eFileLoadFilterMode, EmFilterMode.EM_FILTER_MODE_FINEDETAIL, m_AdjustParam, "");

        UpdateDisplayChanged();

        // Non-duplicates are titled with the item text, and duplicates with the localized
        // duplicate label.
        if (duplicateImage != DuplicateImage.Duplicate)
        {
            if (Window != null)
            {
                Window.Title = m_item.Text;
            }
        }
        else
        {
            StringTxtData strtxt = Utility.GetStringTxt4Control(StringTextEnums.E_STR_DUPLICATE_WITH_COLON.ToString());
            if (this != null)
            {
                Window.Title = strtxt.Text;
            }
        }
        // The window scene title is copied from the MAUI window title, so both show the same text.
        UIKit.UIWindowScene scene = (Window.Handler?.PlatformView as UIKit.UIWindow)?.WindowScene;
        if (scene != null)
        {
            scene.Title = Window.Title;
        }


        // Loupe state is reset to unlocked and off for each loaded item, in both the picture box
        // and the guide parameters.
        m_GuideCtlParam.eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_STATUS_UNLOCK;
        eLoupeLockMode = ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF;
        pictureBox.LoupeMode = ELoupeMode.E_LOUPE_MODE_OFF;
        pictureBox.OrgImageSize = new Size(m_item.ImageSize.Width, m_item.ImageSize.Height);
        pictureBox.uiRotateConstValue = BusinessLogic.GetRotateConstValue(m_item.imageFileInfoItem.imageFileInfo);
        m_GuideCtlParam.bLoupeMode = false;
        m_GuideCtlParam.bLoupeLockMode = false;

        // Disable Loupe button from Toolbar
        if (frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE) != null)
        {
            frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).Enabled = false;
        }
        if (frmToolStripTop.ImageLoupeController() != null)
        {
            frmToolStripTop.ImageLoupeController().Enabled(false);
        }

        string szNoTitle = BusinessLogic.GetStringInCurrentLanguage("E_STR_COMMON_SETTING_NOTITLE");
        string szOriginal = BusinessLogic.GetStringInCurrentLanguage("E_STR_COMMON_SETTING_ORIGINAL");
        List<string> nameList = new List<string>();
        string cName = null;
        // The custom setting name and number come from mono or colour preference keys, depending
        // on the item. eNoTitle and eOriginal replace the stored name with localized strings; any
        // other number keeps the stored name.
        E_CUSTOM_SETTING no = 0;
        if (m_item.Mono)
        {
            nameList = m_MP.customAdjust.getBWNameList();
            cName = PreferenceManager.getSPhotoproXMLFileStringValue("Filter/X3F_NameBW");
            no = (E_CUSTOM_SETTING)(PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_NameBW_Num"));
        }
        else
        {
            nameList = m_MP.customAdjust.getColorNameList();
            cName = PreferenceManager.getSPhotoproXMLFileStringValue("Filter/X3F_Name");
            no = (E_CUSTOM_SETTING)(PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_Name_Num"));
        }

        if (no == E_CUSTOM_SETTING.eNoTitle)
        {
            cName = szNoTitle;
        }
        else if (no == E_CUSTOM_SETTING.eOriginal)
        {
            cName = szOriginal;
        }
        m_PrevCustomName = cName;

        if (rvToolController != null)
        {
            rvToolController.NameList = nameList;
            rvToolController.MonoMode = m_item.Mono;
        }

        // For X3I, capability data is taken from the first entry of x3fDataList, which therefore
        // must not be empty.
        if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_X3I)
        {
            m_capability = m_MP.getClassDllCapabilityData(m_item.imageFileInfoItem.imageFileInfo.x3fDataList[0]);
        }
        else
        {
            m_capability = m_MP.getClassDllCapabilityData(m_item.imageFileInfoItem.imageFileInfo);
        }
        // Without capability data the version is probed, error C_16 is shown and the window closes
        // the same way as the earlier read failure.
        if (m_capability == null)
        {
            string cameraModel = null;
            ulong processVersion = 0;
            uint x3fVersion = 0;
            m_MP.checkX3FFileVersion(m_item.imageFileInfoItem.imageFileInfo, ref cameraModel, ref processVersion, ref x3fVersion);

            LanveNorUtility.Log("************ E_ERRMSG_C_16 file:" + m_item.FileName);
            LanveNor.Ui.Common.ErrDialog.showErrDialog(E_ErrMsgID.E_ERRMSG_C_16);
            m_eDeleted = DeleteState.Deleted;
            
            if ((Window?.Handler?.PlatformView) is UIKit.UIWindow nswindow2)
                MacOSUtilsMgr.OrderOutWindow(nswindow2);
            Application.Current.CloseWindow(Window);
            return false;
        }

        // A fresh 128-byte histogram buffer is allocated for each loaded item and filled from a
        // zero pointer.
        m_pToneCurveHistogramData = new byte[128];
        setToneCurveHistogramData(IntPtr.Zero);

        // Only panels that are AdjustModePanel instances refresh their custom name lists; other
        // palette panels are skipped.
        foreach (CtmPalettePanel panel in m_AdjustPalette1Controller.PanelControllers)
        {
            AdjustModePanel adjustModePanel = panel as AdjustModePanel;
            if (adjustModePanel != null)
            {
                adjustModePanel.UpdateNameList();
            }
        }

        // Both base sizes start from the same review image size, and the aspect drop-down uses the
        // unrotated one as its input size.
        m_ImageBaseSizeOffRotateOffAspect = m_ImageBaseSizeOffRotateOnAspect = getRevImageSize();
        dropDnListAspect.InputBaseSize = (CGSize)m_ImageBaseSizeOffRotateOffAspect;

        initFullResStatus();

        // The zoom image is cleared again after initFullResStatus, so initImage starts without a
        // stale zoom image.
        if (pictureBox.zoomImage != null)
        {
            pictureBox.zoomImage.Dispose();
            pictureBox.zoomImage = null;
        }

        initImage(eInitFltMode, cName);

        initGuideParam();

        UpdateReviewWindowInitial();

        // The custom name is passed only in definition filter mode; the section chosen depends on
        // whether the item is mono or colour.
        updateRvToolsValue(eInitFltMode, m_item.Mono ? m_eMonoSection : m_eColorSection, (( eInitFltMode== EmFilterMode.EM_FILTER_MODE_DEFINITION) ? cName : ""));

        // Calling the magnification handler with null arguments brings the dependent displays into
        // line with the new image's zoom.
        HandleMagnificationChanged(this, null);

        if (_uiw != null)
        {
            MacOSUtilsMgr.OrderFrontWindow(_uiw);
            MacOSUtilsMgr.MakeKeyWindow(_uiw);
        }

        // Only a NEW load opens the window; reloads reuse the window already on screen.
        if (eFileLoadFilterMode == emumFileLoadFilterMode.NEW)
        {
            Application.Current.OpenWindow(Window);
        }

        // The first edit request is sent only when checkFuncImage returns false, and this window
        // is then recorded as the last active one.
        if (m_MP.checkFuncImage() == false)
        {
            m_MP.reviewWindowInfoManagement.lastActiveWindowNo = ManageNumber;
            getEditImageRequestFirst(eInitFltMode);
        }

        UpdateReviewBarItemInfo();

        m_item.valueChanged += item_valueChanged;

        m_eRevWindowSts = E_RevWindowStatus.E_WIN_NORMAL;
        // The backup is a clone with every field-present mask set to zero, so it holds values
        // without marking any field as present.
        if (m_AdjustParam != null)
        {
            m_AdjustParamBackup = m_AdjustParam.clone();
            m_AdjustParamBackup.ulFieldPresents0 = 0;
            m_AdjustParamBackup.ulFieldPresents1 = 0;
            m_AdjustParamBackup.ulFieldPresents2 = 0;
            m_AdjustParamBackup.ulFieldPresents3 = 0;
            m_AdjustParamBackup.ulFieldPresents4 = 0;
            m_AdjustParamBackup.ulFieldPresents5 = 0;
        }

        if (rvToolController != null)
        {
            if (eFileLoadFilterMode == emumFileLoadFilterMode.PIC_SAVE_SAME_JPEG_TIFF)
                rvToolController.X3fSaveButtonEnabled = false;
        }

        // UIMenu children cannot be changed in place, so each affected menu is rebuilt. The new
        // menu is inserted at the old index, which pushes the old one back by one, and the old one
        // is then removed by reference. This needs at least four entries in menuReview, two
        // children in entry 3 and three in entry 1.
        AppDelegate appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
        List<UIMenuElement> menuReview = appDelegate.menuReview;

        UIMenu menu = (UIMenu)menuReview[3];
        UIMenu subMenu = (UIMenu)menu.Children[0];
        appDelegate.ConfirmReviewAdjustMenuX3F(ref subMenu, m_item.imageFileInfoItem.imageFileInfo);
        UIMenuElement[] adjustChildren = new UIMenuElement[] { subMenu, (UIMenu)menu.Children[1] };
        menuReview.Insert(3, UIMenu.Create(menu.Title, null, UIMenuIdentifier.None, UIMenuOptions.Destructive, adjustChildren));
        menuReview.Remove(menu);

        // The same rebuild is applied to entry 1, where only its third child is replaced after
        // ConfirmReviewEditMenuX3F.
        menu = (UIMenu)menuReview[1];
        subMenu = (UIMenu)menu.Children[2];
        appDelegate.ConfirmReviewEditMenuX3F(ref subMenu, m_item.imageFileInfoItem.imageFileInfo);
        UIMenuElement[] editChildren = new UIMenuElement[] { (UIMenu)menu.Children[0], (UIMenu)menu.Children[1], subMenu };
        menuReview.Insert(1, UIMenu.Create(menu.Title, null, UIMenuIdentifier.None, UIMenuOptions.Destructive, editChildren));
        menuReview.Remove(menu);

        appDelegate.menuReview = menuReview;
        // The rebuilt list is stored back before OnActivateWindow, so activation uses the menus
        // adjusted for this item's file type.
        appDelegate.OnActivateWindow(this);

        return true;
    }
}
