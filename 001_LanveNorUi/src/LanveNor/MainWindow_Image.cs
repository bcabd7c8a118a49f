/*
 * Shows the selected thumbnail's image in one of two picture boxes: `pictBox` for the base image
 * and `pictBoxSub` for the sub image. It also rotates those images, switches the thumbnail list
 * between a grid, a horizontal strip and a vertical strip, and applies fit-in or same-size zoom.
 * `isBaseSelected` picks which box is active. Each box owns one cached image
 * (`m_ImageBaseQuickCheck` / `m_ImageSubQuickCheck`) and a matching list index (`m_ThumbBaseIndex`
 * / `m_ThumbSubIndex`), which every method here reads or resets together. `setDispThumbStatus`
 * calls `dispThumbPictBox` when leaving the grid, because the grid path throws the base image
 * away. `InitPictBoxEvent` wires the input handlers both boxes rely on.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// 画像回転
        /// </summary>
        public void RotateQuickCheckImage(RotateFlipType rotateType)
        {
            // The image and box are chosen together from `isBaseSelected`, so the rotation always
            // applies to the box the user is working in; with no cached image there is nothing to
            // rotate and the method returns.
            Image quickImage = (this.isBaseSelected) ? m_ImageBaseQuickCheck : m_ImageSubQuickCheck;
            CtmPictureBox pictbox = (this.isBaseSelected) ? this.pictBox : this.pictBoxSub;
            if (quickImage == null)
            {
                return;
            }
            // `RotateFlip` changes the cached image itself, so the rotation persists in the field
            // and later zoom or fit steps see the rotated dimensions; assigning it back to the box
            // hands the changed image over for display.
            quickImage.RotateFlip(rotateType);
            pictbox.Image = quickImage;
            // Scrolling is reset to its initial point and the integer positions are copied into
            // the float positions before `setViewScrollAndPict`, so the view is rebuilt from a
            // consistent position for the new width and height.
            pictbox.setInitialScrollPoint();
            pictbox.HScroll.fValue = pictbox.HScroll.iValue;
            pictbox.VScroll.fValue = pictbox.VScroll.iValue;
            pictbox.setViewScrollAndPict();
        }

        /// <summary>
        /// 画像回転(対象ではない画像)
        /// </summary>
        public void RotateQuickCheckImageSub(RotateFlipType rotateType)
        {
            // Same steps as `RotateQuickCheckImage`, but both choices are inverted, so this
            // rotates the image in the box that is not currently active.
            Image quickImage = (this.isBaseSelected) ? m_ImageSubQuickCheck : m_ImageBaseQuickCheck;
            CtmPictureBox pictbox = (this.isBaseSelected) ? this.pictBoxSub : this.pictBox;
            if (quickImage == null)
            {
                return;
            }
            quickImage.RotateFlip(rotateType);
            pictbox.Image = quickImage;
            pictbox.setInitialScrollPoint();
            pictbox.HScroll.fValue = pictbox.HScroll.iValue;
            pictbox.VScroll.fValue = pictbox.VScroll.iValue;
            pictbox.setViewScrollAndPict();
        }

        /// <summary>
        /// Painting of both boxes is suspended for the whole relayout and resumed at the end; the
        /// method has no early return, so every path reaches `ResumePaint`. The chosen status is
        /// saved to `MainWindowPreference` last.
        /// </summary>
        private void setDispThumbStatus(E_DISP_THUMB_STATUS status)
        {
            pictBox.SuspendPaint();
            pictBoxSub.SuspendPaint();
            E_DISP_THUMB_STATUS oldStatus = m_DispStatus;
            m_DispStatus = status;
            bool btnZoomFlg = false;
            int iPnlHeight = pnlThumbMain.Size.Height;
            int iPnlWidth = pnlThumbMain.Size.Width;
            // The real thumbnail cell size starts as a square of `m_ThumbSize`. List mode uses a
            // fixed 235 by 130 plus the rating label. Otherwise sizes up to 90 lose 17 pixels of
            // height, e.g. 90 gives 90 by 73, while larger sizes gain the label height, e.g. 120
            // gives 120 by 120 plus `RateLabelHeight`.
            Size thsize = new Size(m_ThumbSize, m_ThumbSize);
            if (btnBtmList.bSwitchStatus)
            {
                thsize.Width = 235;
                thsize.Height = 130;
                thsize.Height += ctmListView.RateLabelHeight;
            }
            else
            {
                if (m_ThumbSize <= 90)
                {
                    thsize.Height -= 17;
                }
                else
                {
                    thsize.Height += ctmListView.RateLabelHeight;
                }
            }
            m_thumbSizeReal = new Size(thsize.Width, thsize.Height);
            switch (status)
            {
                // Grid mode hides the picture panel and splitter. It clears only the base box and
                // disposes the base cached image; the sub image is left as it is here.
                case E_DISP_THUMB_STATUS.E_DISP_THUMB: //サムネイル一覧表示
                    btnZoomFlg = false;
                    pictBox.ClearImage();
                    if (m_ImageBaseQuickCheck != null)
                    {
                        m_ImageBaseQuickCheck.Dispose();
                    }
                    m_ImageBaseQuickCheck = null;
                    btnBtmDispThumb.bSwitchStatus = true;
                    btnBtmThumbHorizontal.bSwitchStatus = false;
                    btnBtmThumbVertical.bSwitchStatus = false;
                    // List mode and plain thumbnail mode fill the grid through different builders,
                    // the latter using the thumbnail size from preferences.
                    if (btnBtmList.bSwitchStatus)
                    {
                        viewInformationThumb(6);
                    }
                    else
                    {
                        viewThumb(MainWindowPreference.iThumbSize);
                    }
                    this.splChangeDisp.Visible = false;
                    this.pnlPictBox.Visible = false;

                    //比較表示中なら通常状態へ戻す
                    if (isComparison)
                    {
                        // The sub index is read before `comparisonToRelease` runs, so the pair
                        // reselected afterwards is the one that was shown before comparison ended.
                        int tmpSubIndex = m_ThumbSubIndex;
                        comparisonToRelease();
                        ctmListView.SelectAnyItem(m_ThumbBaseIndex, tmpSubIndex);
                        // A base index of -1 means no base image, and indexing `Items` with it
                        // would fail, so focus is set only for a real index.
                        if (m_ThumbBaseIndex >= 0)
                        {
                            ctmListView.Items[m_ThumbBaseIndex].Focused = true;
                        }
                        btnBtmImgComp.bSwitchStatus = false;
                    }

                    // Only the horizontal strip switches the list to `WindowMode` 3 with a
                    // horizontal scrollbar; returning to the grid from it restores mode 0 with the
                    // vertical scrollbar.
                    if (oldStatus == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                    {
                        ctmListView.WindowMode = 0;
                        this.ctmListView.HScrollBar.Visible = false;
                        this.ctmListView.VScrollBar.Visible = true;
                    }

                    // The list fills the whole panel in grid mode, and `m_bScrollBtnStint` is true
                    // only for the horizontal strip.
                    ctmListView.Visible = false;
                    ctmListView.Dock = DockStyle.Fill;
                    ctmListView.m_bScrollBtnStint = false;
                    ctmListView.Visible = true;

                    break;
                case E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL: //横列表示
                    // `btnZoomFlg` becomes true for both strip layouts but is only applied when
                    // the status is the grid, so in strip layouts the zoom buttons are left to
                    // `dispThumbPictBox`.
                    btnZoomFlg = true;
                    btnBtmDispThumb.bSwitchStatus = false;
                    btnBtmThumbHorizontal.bSwitchStatus = true;
                    btnBtmThumbVertical.bSwitchStatus = false;
                    if (oldStatus == E_DISP_THUMB_STATUS.E_DISP_THUMB)
                    {
                        // Coming from the grid, the picture panel and splitter are made visible
                        // again.
                        this.pnlPictBox.Visible = true;
                        this.splChangeDisp.Visible = true;
                    }

                    splChangeDisp.m_bIsSplitterH = true;
                    // When entering from another layout, the splitter is hidden while it is moved
                    // and docked, then shown again once the list is placed.
                    if (oldStatus != E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                    {
                        this.splChangeDisp.Visible = false;
                    }
                    // The splitter starts at half the panel height and is docked to the bottom,
                    // spanning the full panel width.
                    splChangeDisp.Location = new Point(0, (iPnlHeight / 2));
                    splChangeDisp.Dock = DockStyle.Bottom;
                    splChangeDisp.Size = new Size(iPnlWidth, splChangeDisp.Size.Height);
                    if (oldStatus != E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                    {
                        // These list settings are applied only when the layout actually changes,
                        // so repeating the horizontal status does not reset the list's scrolling
                        // mode.
                        ctmListView.WindowMode = 3;
                        this.ctmListView.HScrollBar.Visible = true;
                        this.ctmListView.VScrollBar.Visible = false;
                    }
                    // The size is zeroed and the location set before docking, then the final size
                    // is applied. For a 600-pixel panel and a 157-pixel cell, the list sits at y =
                    // 600 − 157 − 37 = 406 with a height of 194, leaving 37 pixels beyond the
                    // cell.
                    ctmListView.Size = new Size(0, 0);
                    ctmListView.Location = new Point(0, iPnlHeight - thsize.Height - 37);
                    ctmListView.Dock = DockStyle.Bottom;
                    ctmListView.Size = new Size(iPnlWidth, thsize.Height + 37);
                    if (oldStatus != E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                    {
                        splChangeDisp.Visible = true;
                        if (isComparison)
                        {
                            // In comparison mode the item of the active box is scrolled into view
                            // in the new strip.
                            int thumbIndex = (isBaseSelected) ? m_ThumbBaseIndex : m_ThumbSubIndex;
                            ctmListView.EnsureVisible(thumbIndex, false);
                        }
                    }
                    ctmListView.Refresh();

                    ctmListView.m_bScrollBtnStint = true;
                    // The grid path discarded the base image, so a box is refilled from the
                    // selection only when arriving from the grid, not when switching between
                    // strips.
                    if (oldStatus == E_DISP_THUMB_STATUS.E_DISP_THUMB)
                    {
                        dispThumbPictBox();
                    }
                    break;
                case E_DISP_THUMB_STATUS.E_DISP_VERTICAL: //縦列表示
                    btnZoomFlg = true;
                    btnBtmDispThumb.bSwitchStatus = false;
                    btnBtmThumbHorizontal.bSwitchStatus = false;
                    btnBtmThumbVertical.bSwitchStatus = true;
                    if (oldStatus == E_DISP_THUMB_STATUS.E_DISP_THUMB)
                    {
                        this.pnlPictBox.Visible = true;
                        this.splChangeDisp.Visible = true;
                    }
                    // The vertical strip mirrors the horizontal one with the splitter and list
                    // docked to the right. Coming from the horizontal strip, the list is put back
                    // into `WindowMode` 0 with a vertical scrollbar.
                    splChangeDisp.m_bIsSplitterH = false;
                    if (oldStatus != E_DISP_THUMB_STATUS.E_DISP_VERTICAL)
                    {
                        this.splChangeDisp.Visible = false;
                    }
                    splChangeDisp.Location = new Point((iPnlWidth / 2), 0);
                    splChangeDisp.Dock = DockStyle.Right;
                    splChangeDisp.Size = new Size(splChangeDisp.Size.Width, iPnlHeight);

                    if (oldStatus == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                    {
                        ctmListView.WindowMode = 0;
                        this.ctmListView.HScrollBar.Visible = false;
                        this.ctmListView.VScrollBar.Visible = true;
                    }
                    ctmListView.Size = new Size(0, 0);
                    // The list width is the cell width plus 30. With a 1000-pixel panel and a
                    // 120-pixel cell, it sits at x = 850 and is 150 wide.
                    ctmListView.Location = new Point(iPnlWidth - thsize.Width - 30, 0);
                    ctmListView.Dock = DockStyle.Right;
                    ctmListView.Size = new Size(thsize.Width + 30, iPnlHeight);

                    if (oldStatus != E_DISP_THUMB_STATUS.E_DISP_VERTICAL)
                    {
                        splChangeDisp.Visible = true;
                        if (isComparison)
                        {
                            int thumbIndex = (isBaseSelected) ? m_ThumbBaseIndex : m_ThumbSubIndex;
                            ctmListView.EnsureVisible(thumbIndex, false);
                        }
                    }
                    if (oldStatus == E_DISP_THUMB_STATUS.E_DISP_THUMB)
                    {
                        dispThumbPictBox();
                    }
                    ctmListView.m_bScrollBtnStint = false;

                    break;
                // An unknown status only resets the toggle buttons to grid and leaves the layout
                // untouched.
                default:
                    btnBtmDispThumb.bSwitchStatus = true;
                    btnBtmThumbHorizontal.bSwitchStatus = false;
                    btnBtmThumbVertical.bSwitchStatus = false;
                    ctmListView.m_bScrollBtnStint = false;

                    break;
            }

            // The zoom buttons and zoom combo box are switched off only when the grid becomes
            // active, because no picture box is shown there.
            if (status == E_DISP_THUMB_STATUS.E_DISP_THUMB)
            {
                m_MultiCtrlRight.btnFitin.Enabled = btnZoomFlg;
                m_MultiCtrlRight.btnSame.Enabled = btnZoomFlg;
                m_MultiCtrlRight.ctmCmbZoom.Enabled = btnZoomFlg;
            }
            ctmListView.TopItemVisible();
            pictBox.ResumePaint();
            pictBoxSub.ResumePaint();
            MainWindowPreference.eDispThumbStatus = status;
        }

        /// <summary>
        /// Loads a thumbnail's image into a picture box. With `isPair` false the target is the
        /// active box; with `isPair` true it is the other box, and the box highlight and zoom
        /// controls are left alone. A negative `thumbIndex` means the single selected list item;
        /// otherwise the item at that index is used.
        /// </summary>
        private void dispThumbPictBox(bool isPair = false, int thumbIndex = -1)
        {
            // In the grid there is no picture panel, so both boxes are cleared, both cached images
            // disposed and both indices set to -1 before returning.
            if (m_DispStatus == E_DISP_THUMB_STATUS.E_DISP_THUMB)
            {
                pictBox.m_DisplayMessageMode = CtmPictureBox.DisplayMessageMode.MessageNoImage;
                pictBox.ClearImage();
                if (m_ImageBaseQuickCheck != null)
                {
                    m_ImageBaseQuickCheck.Dispose();
                }
                m_ImageBaseQuickCheck = null;
                m_ThumbBaseIndex = -1;

                pictBoxSub.m_DisplayMessageMode = CtmPictureBox.DisplayMessageMode.MessageNoImage;
                pictBoxSub.ClearImage();
                if (m_ImageSubQuickCheck != null)
                {
                    m_ImageSubQuickCheck.Dispose();
                }
                m_ImageSubQuickCheck = null;
                m_ThumbSubIndex = -1;

                m_MultiCtrlRight.btnFitin.Enabled = false;
                m_MultiCtrlRight.btnSame.Enabled = false;
                m_MultiCtrlRight.ctmCmbZoom.Enabled = false;
                isThumbChanging = false;
                return;
            }

            bool isBaseSelect = (isPair) ? (!isBaseSelected) : isBaseSelected;
            CtmPictureBox pictBoxTop = (isBaseSelect) ? pictBox : pictBoxSub;
            // An explicit index past the end of the list only clears the target box with the
            // no-image message; the cached image and index of that box are not touched on this
            // path.
            if (thumbIndex >= 0 )
            {
                if (thumbIndex >= ctmListView.Items.Count)
                {
                    pictBoxTop.m_DisplayMessageMode = CtmPictureBox.DisplayMessageMode.MessageNoImage;
                    pictBoxTop.ClearImage();
                    return;
                }
            }
            else if (ctmListView.SelectedItems.Count != 1)
            {

                // Without an explicit index, anything other than exactly one selected item shows a
                // message instead of an image: "no image" for zero and "some images" for several.
                // The target box's cached reference and index are then reset.
                if (ctmListView.SelectedItems.Count == 0)
                {
                    pictBoxTop.m_DisplayMessageMode = CtmPictureBox.DisplayMessageMode.MessageNoImage;
                }
                else
                {
                    pictBoxTop.m_DisplayMessageMode = CtmPictureBox.DisplayMessageMode.MessageSomeImage;
                }
                pictBoxTop.ClearImage();
                if (isBaseSelect)
                {
                    m_ImageBaseQuickCheck = null;
                    m_ThumbBaseIndex = -1;
                }
                else
                {
                    m_ImageSubQuickCheck = null;
                    m_ThumbSubIndex = -1;
                }

                // The highlight follows the active box only for a normal load; a paired load must
                // not take the selection away from the active box.
                if (!isPair)
                {
                    pictBox.bSelected = isBaseSelect;
                    pictBoxSub.bSelected = (!isBaseSelect);
                }
                m_MultiCtrlRight.btnFitin.Enabled = false;
                m_MultiCtrlRight.btnSame.Enabled = false;
                m_MultiCtrlRight.ctmCmbZoom.Enabled = false;
                isThumbChanging = false;
                return;
            }

            // ズームの関係で縦横入れ替えた時は選択されたthumbを再取得しないように。
            if (isThumbChanging && (thumbIndex < 0 || thumbIndex < ctmListView.Items.Count))
            {
                //ズームイン・アウト後は拡大・縮小率のメッセージを表示
                float fTemp;
                // While `isThumbChanging` is set, the image already in the box is kept and only
                // the zoom text is refreshed. In fit mode (`m_mode` 1) the ratio is the smaller of
                // the width and height ratios to the unrotated base size; for example, an 800x600
                // box and a 4000x2000 base give 0.2 and 0.3, so 0.2 is used. Otherwise the box's
                // current magnification is used.
                if (pictBoxTop.m_mode == 1)
                {
                    float w = (float)pictBoxTop.Width / (float)pictBoxTop.ImageBaseSize.Width;
                    float h = (float)pictBoxTop.Height / (float)pictBoxTop.ImageBaseSize.Height;
                    fTemp = (w < h) ? w : h;
                }
                else
                {
                    fTemp = (float)pictBoxTop.m_fMagnificationOfMw;
                }
                m_MultiCtrlRight.ctmCmbZoom.SelectedText = fTemp.ToString("P1") + " ";

                m_MultiCtrlRight.btnFitin.Enabled = true;
                m_MultiCtrlRight.btnSame.Enabled = true;
                m_MultiCtrlRight.ctmCmbZoom.Enabled = true;
                isThumbChanging = false;
                return;
            }
            else
            {
                // Painting of the target box is suspended only on the loading path and resumed
                // near the end of this method; none of the earlier returns suspend it.
                pictBoxTop.SuspendPaint();
            }

            // The target box's previous image is disposed and its index reset before loading, so a
            // failed load leaves that box empty rather than showing the old image.
            pictBoxTop.ClearImage();
            if (isBaseSelect)
            {
                if (m_ImageBaseQuickCheck != null)
                {
                    m_ImageBaseQuickCheck.Dispose();
                }
                m_ImageBaseQuickCheck = null;
                m_ThumbBaseIndex = -1;
            }
            else
            {
                if (m_ImageSubQuickCheck != null)
                {
                    m_ImageSubQuickCheck.Dispose();
                }
                m_ImageSubQuickCheck = null;
                m_ThumbSubIndex = -1;
            }

            Image resultImage = null;

            CtmListViewItem thumbTmp;
            if (thumbIndex < 0)
            {
                thumbTmp = ctmListView.SelectedItems[0];
            }
            else
            {
                thumbTmp = ctmListView.Items[thumbIndex];
            }
            // Choosing the first image by file type: on a 64-bit process (`IntPtr.Size` not 4),
            // FOVb and DNG files use the camera's embedded JPEG. JPEG and NON files get no image
            // at this step. All other types load a preview only when the size estimate is under
            // the main-process limit.
            if ((EmFileType.FOVb == thumbTmp.imageFileInfoItem.imageFileInfo.FileType) ||
            (EmFileType.FOVb == thumbTmp.imageFileInfoItem.imageFileInfo.FileType))
            {
                if (IntPtr.Size != 4)
                {
                    m_mainProcess.getInCameraJPEGImage(thumbTmp.imageFileInfoItem.imageFileInfo, ref resultImage);
                }
            }

            else if (EmFileType.DNG == thumbTmp.imageFileInfoItem.imageFileInfo.FileType)
            {
                if (IntPtr.Size != 4)
                {
                    m_mainProcess.getInCameraJPEGImage(thumbTmp.imageFileInfoItem.imageFileInfo, ref resultImage);
                }
            }
            else if (EmFileType.FOVb == thumbTmp.imageFileInfoItem.imageFileInfo.FileType)
            {
                if (IntPtr.Size != 4)
                {
                    m_mainProcess.getInCameraJPEGImage(thumbTmp.imageFileInfoItem.imageFileInfo, ref resultImage);
                }
            }
            else if ((EmFileType.JPEG == thumbTmp.imageFileInfoItem.imageFileInfo.FileType) ||
                (EmFileType.JPEG == thumbTmp.imageFileInfoItem.imageFileInfo.FileType) ||
                (EmFileType.JPEG == thumbTmp.imageFileInfoItem.imageFileInfo.FileType) ||
                (thumbTmp.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON))
            {
                resultImage = null;
            }
            else
            {
                if (IntPtr.Size != 4)
                {
                    // The estimate assumes 3 bytes per pixel, doubled for 16-bit samples; for
                    // example, 6000x4000 gives 72,000,000 bytes, or 144,000,000 bytes at 16 bits
                    // per sample.
                    Size size = FileIOUtility.GetImageSize(thumbTmp.imageFileInfoItem.imageFileInfo);
                    int iSize = size.Width * size.Height * 3; //RGB
                    ushort depth = 0;
                    thumbTmp.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.TAG_BITSPERSAMPLE, ref depth);
                    if (depth == 16)
                    {
                        iSize = iSize * 2;
                    }
                    bool isLoad = false;
                    if (IntPtr.Size == 4)
                    {
                        if (iSize < IMAGE_MAX_SIZE_32BIT)
                        {
                            isLoad = true;
                        }
                    }
                    else
                    {
                        if (iSize < IMAGE_MAX_SIZE_64BIT_MAINPROCESS)
                        {
                            isLoad = true;
                        }
                    }

                    if (isLoad)
                    {
                        m_mainProcess.getPreviewImage(thumbTmp.imageFileInfoItem.imageFileInfo, ref resultImage);
                    }
                }
            }


            // On a 32-bit process no preview or embedded JPEG has been loaded yet, so the image is
            // decoded here instead. FOVb and DNG files go through an extracted JPEG; every other
            // type is decoded directly when its estimated size is under the 32-bit limit.
            if (IntPtr.Size == 4)
            {
                //32bitの場合はプレビュー表示を読み込まずに、メインイメージ（表示イメージ）を表示させる
                if (thumbTmp.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
                    thumbTmp.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
                    thumbTmp.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG)
                {
                    string temp = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    // The folder path is built by plain concatenation, not Path.Combine, so
                    // Const.DORTANEX_DIRECTORY must begin with a separator.
                    string pictureDir = temp + Path.Combine(Const.DORTANEX_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName);
                    string tmpDir = pictureDir + Const.TMP_DIRECTORY;
                    string tmpPath = Path.Combine(tmpDir, "Exposure.jpg");

                    // The earlier extraction is deleted first, so if extraction fails, the JPEG
                    // read below does not pick up an image left over from a previous file.
                    if (File.Exists(tmpPath))
                    {
                        File.Delete(tmpPath);
                    }
                    m_mainProcess.extractMainImage(thumbTmp.imageFileInfoItem.imageFileInfo, tmpPath);
                    // jpeg を読み込み
                    FileIOManager iomage = new FileIOManager();
                    ImageFileInfo jpegImageInfo = new ImageFileInfo();
                    EmReturn ret = iomage.readFileInfo(tmpPath, jpegImageInfo);
                    // Only a file that reads back as JPEG is decoded; decoding uses the extracted
                    // JPEG's info but passes the original file's info as the third argument, and
                    // the JPEG's edit state is finalized afterwards.
                    if (jpegImageInfo != null && jpegImageInfo.FileType == EmFileType.JPEG)
                    {
                        getEditImage(jpegImageInfo, ref resultImage, thumbTmp.imageFileInfoItem.imageFileInfo);
                        m_mainProcess.finalizeEditImage(jpegImageInfo, false, 0, E_FREE_DLL.E_FREE_DLL_ALL);
                    }

                }
                else
                {
                    // Same size estimate as the 64-bit branch; here the 32-bit limit applies, and
                    // the file is decoded directly, after which its edit state is finalized.
                    Size size = FileIOUtility.GetImageSize(thumbTmp.imageFileInfoItem.imageFileInfo);
                    int iSize = size.Width * size.Height * 3; //RGB
                    ushort depth = 0;
                    thumbTmp.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.TAG_BITSPERSAMPLE, ref depth);
                    if (depth == 16)
                    {
                        iSize = iSize * 2;
                    }
                    bool isLoad = false;
                    if (IntPtr.Size == 4)
                    {
                        if (iSize < IMAGE_MAX_SIZE_32BIT)
                        {
                            isLoad = true;
                        }
                    }
                    else
                    {
                        if (iSize < IMAGE_MAX_SIZE_64BIT)
                        {
                            isLoad = true;
                        }
                    }

                    if (isLoad)
                    {
                        getEditImage(thumbTmp.imageFileInfoItem.imageFileInfo, ref resultImage, thumbTmp.imageFileInfoItem.imageFileInfo);
                        m_mainProcess.finalizeEditImage(thumbTmp.imageFileInfoItem.imageFileInfo, false, 0, E_FREE_DLL.E_FREE_DLL_ALL);
                    }
                }
            }

            // On success, a 64-bit process rotates the image from the file's own info, while a
            // 32-bit process only clears the box. The image then becomes the target box's cached
            // image and the item's index is recorded. On a normal load the other box's index is
            // taken from the list's `OtherFocusIndex`.
            if (resultImage != null)
            {
                pictBoxTop.m_DisplayMessageMode = CtmPictureBox.DisplayMessageMode.MessageNothing;

                if (IntPtr.Size != 4)
                {
                    BusinessLogic.ImageRotate(resultImage, thumbTmp.imageFileInfoItem.imageFileInfo);
                }
                else
                {
                    pictBoxTop.ClearImage();
                }
                if (isBaseSelect)
                {
                    if (m_ImageBaseQuickCheck != null)
                    {
                        m_ImageBaseQuickCheck.Dispose();
                    }
                    m_ImageBaseQuickCheck = resultImage;
                    m_ThumbBaseIndex = thumbTmp.Index;
                    if (!isPair)
                    {
                        m_ThumbSubIndex = ctmListView.OtherFocusIndex;
                    }
                }
                else
                {
                    if (m_ImageSubQuickCheck != null)
                    {
                        m_ImageSubQuickCheck.Dispose();
                    }
                    m_ImageSubQuickCheck = resultImage;
                    m_ThumbSubIndex = thumbTmp.Index;
                    if (!isPair)
                    {
                        m_ThumbBaseIndex = ctmListView.OtherFocusIndex;
                    }
                }

                pictBoxTop.Image = resultImage;

                // `pb` and `ti` are the opposite box and its cached image. With comparison and
                // sync on, and that box at a fixed zoom (`m_mode` 0), the new image is zoomed to
                // the same magnification around the same relative point.
                CtmPictureBox pb = (!isBaseSelect) ? this.pictBox : this.pictBoxSub;
                Image ti = (!isBaseSelect) ? m_ImageBaseQuickCheck : m_ImageSubQuickCheck;
                if (isComparison && isDisplaySync && pb.Image != null && pb.m_mode == 0)
                {
                    // The centre defaults to the image middle and follows the other box's crop
                    // only along axes where it can scroll. For example, a crop at X 1000 and width
                    // 800 on a 4000-wide image has its centre at 0.35 of the width, which is 2100
                    // on a 6000-wide new image.
                    float cx = (float)resultImage.Width / 2;
                    float cy = (float)resultImage.Height / 2;

                    RectangleF cropRc = pb.m_rectCutMw;
                    if (pb.HScroll.Visible)
                    {
                        cx = ((float)cropRc.X + (float)cropRc.Width / 2) / (float)ti.Width * (float)resultImage.Width;
                    }
                    if (pb.VScroll.Visible)
                    {
                        cy = ((float)cropRc.Y + (float)cropRc.Height / 2) / (float)ti.Height * (float)resultImage.Height;
                    }
                    if (!isPair)
                    {
                        ZoomPictbox_SelectRatio(pb.m_fMagnificationOfMw, false, point: new Point((int)cx, (int)cy));
                    }
                    else
                    {
                        // A paired load passes an explicit `iSelect` derived from
                        // `isBaseSelected`, while a normal load leaves it at its default.
                        ZoomPictbox_SelectRatio(pb.m_fMagnificationOfMw, false, new Point((int)cx, (int)cy), iSelect: (isBaseSelected) ? 1 : 0);
                    }

                }
                else
                {
                    // Otherwise the box switches to fit mode, with the zoom computed from the
                    // unrotated base size as the smaller of the two axis ratios; the combo box and
                    // stored magnification are updated only for a normal load.
                    pictBoxTop.m_mode = 1;
                    pictBoxTop.ePictureBoxSizeMode = PictureBoxSizeMode.Zoom;

                    // m_fMagnificationOfMwが縦横の大きさで違っているのでおかしくなっているので回転させない場合のimageのサイズからの比率を設定。
                    float ww = (float)pictBoxTop.Width / (float)pictBoxTop.ImageBaseSize.Width;
                    float wh = (float)pictBoxTop.Height / (float)pictBoxTop.ImageBaseSize.Height;
                    float fZoom = (ww < wh) ? ww : wh;
                    if (!isPair)
                    {
                        m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 0;
                        m_MultiCtrlRight.ctmCmbZoom.SelectedText = fZoom.ToString("P1") + " ";
                        pictBoxTop.m_fMagnificationOfMw = fZoom;
                    }
                }
                // The local reference is dropped because the image is now held by the cached field
                // and the box.
                resultImage = null;

                if (!isPair)
                {
                    m_MultiCtrlRight.btnFitin.Enabled = true;
                    m_MultiCtrlRight.btnSame.Enabled = true;
                    m_MultiCtrlRight.ctmCmbZoom.Enabled = true;
                }
            }
            else
            {
                // When nothing could be loaded, the box shows the error message, the cached image
                // is disposed and the index reset to -1, so later rotate and zoom calls see no
                // image.
                pictBoxTop.m_DisplayMessageMode = CtmPictureBox.DisplayMessageMode.MessageErrorImage;
                pictBoxTop.ClearImage();
                if (isBaseSelect)
                {
                    if (m_ImageBaseQuickCheck != null)
                    {
                        m_ImageBaseQuickCheck.Dispose();
                    }
                    m_ImageBaseQuickCheck = null;
                    m_ThumbBaseIndex = -1;
                }
                else
                {
                    if (m_ImageSubQuickCheck != null)
                    {
                        m_ImageSubQuickCheck.Dispose();
                    }
                    m_ImageSubQuickCheck = null;
                    m_ThumbSubIndex = -1;
                }
                if (!isPair)
                {
                    m_MultiCtrlRight.btnFitin.Enabled = false;
                    m_MultiCtrlRight.btnSame.Enabled = false;
                    m_MultiCtrlRight.ctmCmbZoom.Enabled = false;
                }
            }


            if (!isPair)
            {
                pictBox.bSelected = isBaseSelect;
                pictBoxSub.bSelected = (!isBaseSelect);
            }
            // Painting resumes and the box is repainted once with the final image, mode and zoom,
            // followed by a garbage collection.
            pictBoxTop.ResumePaint();
            pictBoxTop.customPaint();

            LanveNorUtility.garbageCollect();

        }


        /// <summary>
        /// Fits the active box's image to the box, keeping its rotation. `m_bFitInZoom` is true
        /// only while the zoom is being set. When `bSync` and display sync are on and the other box
        /// has an image, that box is also switched to fit mode. Its magnification is set to the
        /// ratio of its displayed width to its base width rather than recomputed from the box size.
        /// </summary>
        private void btnFitin_Click_Func(bool bSync = true)
        {
            CtmPictureBox pb = (isBaseSelected) ? pictBox : pictBoxSub;
            CtmPictureBox pb2 = (!isBaseSelected) ? pictBox : pictBoxSub;
            // 回転情報をもったまま表示をfitさせる
            if (pb.Image == null)
            {
                return;
            }
            pb.m_mode = 1;
            pb.ePictureBoxSizeMode = PictureBoxSizeMode.Zoom;
            m_bFitInZoom = true;
            // m_fMagnificationOfMwが縦横の大きさで違っているのでおかしくなっているので回転させない場合のimageのサイズからの比率を設定。
            float w = (float)pb.Width / (float)pb.ImageBaseSize.Width;
            float h = (float)pb.Height / (float)pb.ImageBaseSize.Height;
            float fZoom = (w < h) ? w : h;
            m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 0;
            m_MultiCtrlRight.ctmCmbZoom.SelectedText = fZoom.ToString("P1") + " ";
            pb.m_fMagnificationOfMw = fZoom;

            if (bSync && isDisplaySync && pb2.Image != null)
            {
                pb2.m_mode = 1;
                pb2.ePictureBoxSizeMode = PictureBoxSizeMode.Zoom;
                float fZoom2 = (float)pb2.ImageSize.Width / (float)pb2.ImageBaseSize.Width;
                pb2.m_fMagnificationOfMw = fZoom2;
            }

            m_bFitInZoom = false;
        }

        /// <summary>
        /// Switches the active box, and the other box when sync is on, to same-size display
        /// (`m_mode` 0, `CenterImage`). When the active box was not in fit mode, the view is then
        /// moved back to the point that was centred before.
        /// </summary>
        private void ctmZoomBtn_Click_Func()
        {
            CtmPictureBox pb = (isBaseSelected) ? pictBox : pictBoxSub;
            CtmPictureBox pb2 = (!isBaseSelected) ? pictBox : pictBoxSub;

            Image quickImege = (isBaseSelected) ? m_ImageBaseQuickCheck : m_ImageSubQuickCheck;

            if (pb.Image == null)
            {
                return;
            }
            pb.SuspendPaint();
            if (isDisplaySync && pb2.Image != null)
            {
                pb2.SuspendPaint();
            }

            // The fit flag and crop rectangle are read before `m_mode` changes, because the crop
            // centre is needed afterwards to restore the view position.
            bool fitInMode = (pb.m_mode == 1);
            System.Drawing.RectangleF rc = pb.m_rectCutMw;
            pb.m_mode = 0;

            Common.LanveNorUtility.Log("■　checkViewScroll");
            pb.bManualResize = true;
            pb.ePictureBoxSizeMode = PictureBoxSizeMode.CenterImage;
            pb.setInitialScrollPoint();
            pb.HScroll.fValue = pb.HScroll.iValue;
            pb.VScroll.fValue = pb.VScroll.iValue;
            pb.setViewScrollAndPict();


            if (isDisplaySync && pb2.Image != null)
            {
                pb2.m_mode = 0;
                pb2.bManualResize = true;
                pb2.ePictureBoxSizeMode = PictureBoxSizeMode.CenterImage;
                pb2.setInitialScrollPoint();
                pb2.HScroll.fValue = pb2.HScroll.iValue;
                pb2.VScroll.fValue = pb2.VScroll.iValue;
                pb2.setViewScrollAndPict();
            }

            // When the box was already at a fixed zoom, the view is re-centred on the old crop
            // centre. Each scrollable axis shifts by the crop centre's distance from the image
            // centre, scaled by the magnification; for example, a 4000-wide image with a crop at X
            // 2000 and width 1000 at 1.0 shifts 500 pixels right.
            if (!fitInMode)
            {
                if (pb.HScroll.Visible || pb.VScroll.Visible)
                {
                    int horzDisplacement = 0;
                    int vertDisplacement = 0;

                    if (pb.HScroll.Visible)
                    {
                        float imgCx = (float)quickImege.Width / 2;
                        float cropCx = rc.X + (float)rc.Width / 2;
                        horzDisplacement = (int)Math.Round((cropCx - imgCx) * pb.m_fMagnificationOfMw);
                    }

                    if (pb.VScroll.Visible)
                    {
                        float imgCy = (float)quickImege.Height / 2;
                        float cropCy = rc.Y + (float)rc.Height / 2;
                        vertDisplacement = (int)Math.Round((cropCy - imgCy) * pb.m_fMagnificationOfMw);
                    }

                    draggingMovePictBox(pb, horzDisplacement, vertDisplacement);

                    if (isDisplaySync && pb2.Image != null)
                    {
                        // The other box is then aligned to the active box's new position instead
                        // of getting its own displacement.
                        syncMovePictBox(pb, pb2, false);
                    }
                }
            }

            // Scrollbars are refreshed before painting resumes on each box, so the bars and the
            // picture are redrawn for the same position.
            pb.HScroll.Refresh();
            pb.VScroll.Refresh();
            pb.ResumePaint();
            pb.customPaint();

            if (isDisplaySync && pb2.Image != null)
            {
                pb2.HScroll.Refresh();
                pb2.VScroll.Refresh();
                pb2.ResumePaint();
                pb2.customPaint();
            }

        }

        /// <summary>
        /// Hooks up input handling: both picture boxes share one set of handlers. The splitter is
        /// disabled and cannot be moved, and the picture scrollbars are taken out of the tab order.
        /// The context-menu zoom items and a key handler on the thumbnail list are also attached.
        /// </summary>
        private void InitPictBoxEvent()
        {
            splChangeDisp.m_bEnableSplitterMove = false;
            splChangeDisp.MouseEnter += new EventHandler(SplChangeDisp_OnMouseEnter);
            splChangeDisp.MouseLeave += new EventHandler(SplChangeDisp_OnMouseLeave);
            splChangeDisp.Enabled = false;

            pictBox.DoubleClick += new EventHandler(this.CtmPictureBox_DoubleClick);
            pictBox.MouseWheel += new MouseEventHandler(this.CtmPictureBox_MouseWheel);
            pictBox.SizeChanged += new EventHandler(this.CtmPictureBox_OnSizeChanged);
            pictBox.MouseUp += new MouseEventHandler(this.CtmPictureBox_OnContextMenuStrip);
            pictBox.MouseDown += new MouseEventHandler(this.CtmPictureBox_OnMouseDown);
            pictBox.MouseMove += new MouseEventHandler(this.CtmPictureBox_OnMouseMove);
            pictBox.MouseEnter += new EventHandler(this.CtmPictureBox_OnMouseEnter);
            pictBox.MouseLeave += new EventHandler(this.CtmPictureBox_OnMouseLeave);
            pictBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this.CtmPictureBox_PreviewKeyDown);
            pictBox.KeyDown += new KeyEventHandler(this.CtmPictureBox_OnKeyDown);
            pictBox.KeyUp += new KeyEventHandler(this.CtmPictureBox_OnKeyUp);
            pictBox.LostFocus += new EventHandler(this.CtmPictureBox_OnLostFocus);
            pictBox.ScrollChanged += new CtmPictureBox.ScrollEventHandler(this.CtmPictureBox_ScrollChanged);
            pictBox.Click += new EventHandler(this.CtmPictureBox_Click);

            pictBoxSub.ScrollChanged += new CtmPictureBox.ScrollEventHandler(this.CtmPictureBox_ScrollChanged);
            pictBoxSub.Click += new EventHandler(this.CtmPictureBox_Click);

            pictBoxSub.DoubleClick += new EventHandler(this.CtmPictureBox_DoubleClick);
            pictBoxSub.MouseWheel += new MouseEventHandler(this.CtmPictureBox_MouseWheel);
            pictBoxSub.SizeChanged += new EventHandler(this.CtmPictureBox_OnSizeChanged);
            pictBoxSub.MouseUp += new MouseEventHandler(this.CtmPictureBox_OnContextMenuStrip);
            pictBoxSub.MouseDown += new MouseEventHandler(this.CtmPictureBox_OnMouseDown);
            pictBoxSub.MouseMove += new MouseEventHandler(this.CtmPictureBox_OnMouseMove);
            pictBoxSub.MouseEnter += new EventHandler(this.CtmPictureBox_OnMouseEnter);
            pictBoxSub.MouseLeave += new EventHandler(this.CtmPictureBox_OnMouseLeave);
            pictBoxSub.PreviewKeyDown += new PreviewKeyDownEventHandler(this.CtmPictureBox_PreviewKeyDown);
            pictBoxSub.KeyDown += new KeyEventHandler(this.CtmPictureBox_OnKeyDown);
            pictBoxSub.KeyUp += new KeyEventHandler(this.CtmPictureBox_OnKeyUp);
            pictBoxSub.LostFocus += new EventHandler(this.CtmPictureBox_OnLostFocus);

            pictBox.HScroll.TabStop = false;
            pictBox.VScroll.TabStop = false;

            pictBoxSub.HScroll.TabStop = false;
            pictBoxSub.VScroll.TabStop = false;
            
            mPictBoxZoomSameSize.Click += new EventHandler(Zoom_1000_Click);
            mPictBoxZoom50.Click += new EventHandler(Zoom_0500_Click);
            mPictBoxZoom25.Click += new EventHandler(Zoom_0250_Click);
            mPictBoxZoom200.Click += new EventHandler(Zoom_2000_Click);
            mPictBoxZoom400.Click += new EventHandler(Zoom_4000_Click);
            mPictBoxZoomFit.Click += new EventHandler(Zoom_Fit_Click);

            ctmListView.KeyDown += new KeyEventHandler(this.CtmPictureBox_OnKeyDownisComparison);
        }
    }
}
