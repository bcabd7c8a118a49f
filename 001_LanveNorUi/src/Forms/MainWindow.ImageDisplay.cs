/*
 * Loads the image of the opened list item into whichever of the two picture boxes, main or sub, is
 * marked selected. It rotates the image, sizes the box to any crop area and, in synchronized
 * compare mode, aligns zoom and scroll across both boxes. When the selection or the file type
 * rules the item out, an error label appears in the selected box and the bottom toolbar is
 * disabled; a successful load re-enables the toolbar. Decoding runs under a monitor lock on
 * Utility.m_CritSecBaseImage, which other code can also take. Alongside sit a size check for
 * displayable images, quick-check splitter layout, a magnification-to-zoom-step mapping, and list
 * and tree actions that hand off to CopyFunc, PasteFunc and the folder functions.
 */
namespace LanveNor.Ui.Forms {
    using Common;
    using Control;
    using CoreGraphics;
    using Manager.FileIOManager;
    using Manager.ImageProcessingManager;
    using Manager.PreferenceManager;
    using Microsoft.Maui.Controls;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Utilities;
    using View;

    // メインウィンドウ
    public partial class MainWindow : ContentPage, IWindowDelegate, IToolbarItemValidation {

        ///<summary>
        /// 画像初期化
        ///</summary>
        private void initImage() {
            LanveNorUtility.Log("<start>");
            // Magnification and fit-in state of the box being replaced are read before clearImage
            // so the synchronized compare branch can restore the same zoom later. They stay 0 and
            // false when neither box is selected.
            float tmpMagnification = 0.00f;
            bool tmpFitIn = false;
            // The scroll position is saved before anything changes, because the compare branch
            // writes it back into m_mainScrollPoint after resetting magnification.
            CGPoint point = m_mainScrollPoint;
            CtmListViewItem beforeActiveMain = null;
            beforeActiveMain = pictureBoxMw.listViewItem;
            // The previous original size falls back to the displayed PixelSize when orgPixelsSize
            // is empty. These before-values, with the previous list items, feed the change flag
            // passed to pictBoxMainAndSub.
            CGSize beforeOrgMainSize = CGSize.Empty;
            if (pictureBoxMw.orgPixelsSize != CGSize.Empty) {
                beforeOrgMainSize = pictureBoxMw.orgPixelsSize;
            } else {
                beforeOrgMainSize = pictureBoxMw.PixelSize;
            }

            CtmListViewItem beforeActiveSub = null;
            beforeActiveSub = pictureBoxSubMw.listViewItem;
            CGSize beforeOrgSubSize = CGSize.Empty;
            if (pictureBoxSubMw.orgPixelsSize != CGSize.Empty) {
                beforeOrgSubSize = pictureBoxSubMw.orgPixelsSize;
            } else {
                beforeOrgSubSize = pictureBoxSubMw.PixelSize;
            }

            // Both blocks can run. If both boxes are selected, the sub box's magnification and
            // fit-in overwrite the main box's values because they are read second.
            if (pictureBoxMw.isSelectedPictureBox) {
                lblPictBoxErrMsg.Text = "";
                lblPictBoxErrMsg.IsVisible = false;
                tmpMagnification = pictureBoxMw.Magnification;
                tmpFitIn = pictureBoxMw.FitIn;
                pictureBoxMw.clearImage();
            }
            if (pictureBoxSubMw.isSelectedPictureBox) {
                lblPictBoxSubErrMsg.Text = "";
                lblPictBoxSubErrMsg.IsVisible = false;
                tmpMagnification = pictureBoxSubMw.Magnification;
                tmpFitIn = pictureBoxSubMw.FitIn;
                pictureBoxSubMw.clearImage();
            }

            // Thumbnail layouts fall through to loading. Only-image mode instead disables the
            // toolbar, clears every SelectedSub flag and both paths, makes the main box the single
            // selected box, and returns without loading anything.
            switch (m_eDispStatus) {
                case E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL:
                case E_DISP_THUMB_STATUS.E_DISP_CONTENTS:
                case E_DISP_THUMB_STATUS.E_DISP_VERTICAL:
                    break;

                case E_DISP_THUMB_STATUS.E_DISP_ONLY_IMAGE:
                    setEnabledFrmToolStripBottom(false);

                    for (Int32 i = 0; i < ctmListView.Items.Count; i++) {
                        ctmListView.Items[i].SelectedSub = false;
                    }
                    mainPath = null;
                    subPath = null;

                    pictureBoxMw.isSelectedPictureBox = true;
                    pictureBoxSubMw.isSelectedPictureBox = false;

                    ctmListView.Refresh();

                    return;
            }

            CtmListViewItem item = GetCtmListViewOpenItem();
            // An error is shown unless exactly one item is selected and it is neither quick-look
            // data nor in-camera data. For example, 0 selected gives the not-selected key, one
            // quick-look data item gives the no-image key, and 3 selected gives the multi-select
            // key.
            if ((1 != ctmListView.SelectedItems.Count) || ((1 == ctmListView.SelectedItems.Count) && ((EmFileType.IMAGE_QUICKLOOK_DATA == item.imageFileInfoItem.imageFileInfo.FileType) || (EmFileType.IMAGE_INCAMERA_DATA == item.imageFileInfoItem.imageFileInfo.FileType)))) {
                string message = "";
                if (0 == ctmListView.SelectedItems.Count) {
                    message = "E_STR_INFO_IMAGE_NOT_SELECT";
                } else if (1 == ctmListView.SelectedItems.Count) {
                    message = "E_STR_MESSAGE_QUICK_NO_IMAGE";
                } else {
                    message = "E_STR_INFO_IMAGE_MULTI_SELECT";
                }
                setErrorInfoToPictureBox(message);
                return;
            }

            // The open item is fetched again. A null result ends the method with the selected
            // boxes already cleared and no error text shown.
            CtmListViewItem openItem = GetCtmListViewOpenItem();
            if (openItem == null) {
                return;
            }

            // Selected boxes go back to fit-in with a zero pixel size, so a size left from the
            // previous image never carries over into the size set below.
            if (pictureBoxMw.isSelectedPictureBox) {
                pictureBoxMw.FitIn = true;
                pictureBoxMw.PixelSize = Microsoft.Maui.Graphics.Size.Zero;
            }
            if (pictureBoxSubMw.isSelectedPictureBox) {
                pictureBoxSubMw.FitIn = true;
                pictureBoxSubMw.PixelSize = Microsoft.Maui.Graphics.Size.Zero;
            }

            SkiaSharp.SKImage spTmpImage = null;
            SkiaSharp.SKImage spImage = null;
            SkiaSharp.SKImage m_ImgBuffer = null;

            // Items that fail the type and memory-size check skip decoding and get the no-image
            // message in the final else branch.
            if (checkDispImage(openItem)) {
                LanveNorUtility.Log("ckeck rotate speed <pre>");
                // X3F and X3I items take the in-camera JPEG, and ImageRotate then applies the
                // rotation derived from the file info.
                if (BusinessLogic.isX3F(openItem) || BusinessLogic.isX3I(openItem)) {

                    // Decoding and rotation run while holding the monitor on
                    // Utility.m_CritSecBaseImage. The finally block releases it even when a call
                    // throws, so other code waiting on the same lock can proceed.
                    System.Threading.Monitor.Enter(Utility.m_CritSecBaseImage);
                    try {
                        MainProcess.MainProcess.getInstance().getInCameraJPEGImage(openItem.imageFileInfoItem.imageFileInfo, ref spTmpImage);

                        BusinessLogic.ImageRotate(ref spTmpImage, openItem.imageFileInfoItem.imageFileInfo);
                        m_ImgBuffer = spTmpImage;
                    }
                    finally {
                        System.Threading.Monitor.Exit(Utility.m_CritSecBaseImage);
                    }
                } else {

                    System.Threading.Monitor.Enter(Utility.m_CritSecBaseImage);
                    try {
                        // In-camera JPEG items follow the same steps as X3F, and quick-look JPEG
                        // items use the preview image. Every other type reads the preview straight
                        // into m_ImgBuffer.
                        if (EmFileType.IMAGE_INCAMERA_JPEG == openItem.imageFileInfoItem.imageFileInfo.FileType) {
                            MainProcess.MainProcess.getInstance().getInCameraJPEGImage(openItem.imageFileInfoItem.imageFileInfo, ref spTmpImage);
                            BusinessLogic.ImageRotate(ref spTmpImage, openItem.imageFileInfoItem.imageFileInfo);
                            m_ImgBuffer = spTmpImage;
                        } else if (EmFileType.IMAGE_QUICKLOOK_JPEG == openItem.imageFileInfoItem.imageFileInfo.FileType) {
                            MainProcess.MainProcess.getInstance().getPreviewImage(openItem.imageFileInfoItem.imageFileInfo, ref spTmpImage);
                            BusinessLogic.ImageRotate(ref spTmpImage, openItem.imageFileInfoItem.imageFileInfo);
                            m_ImgBuffer = spTmpImage;
                        } else {
                            MainProcess.MainProcess.getInstance().getPreviewImage(openItem.imageFileInfoItem.imageFileInfo, ref m_ImgBuffer);
                            // For types other than plain JPEG, the preview is converted to a
                            // UIImage only to read its orientation. Down, Left and Right map to
                            // 180, 90 and 270 degree rotations, any other orientation leaves the
                            // pixels unchanged, and ImageRotate then runs. Plain JPEG previews get
                            // neither step.
                            var uiImage = (null != m_ImgBuffer) ? SkiaSharp.Views.iOS.iOSExtensions.ToUIImage(m_ImgBuffer) : null;
                            if ((null != uiImage) && (EmFileType.IMAGE_JPEG != openItem.imageFileInfoItem.imageFileInfo.FileType)) {
                                switch (uiImage.Orientation) {

                                    case UIKit.UIImageOrientation.Down:
                                        FileIOUtility.RotateFlip(ref m_ImgBuffer, FileIOUtility.RotateFlipType.Rotate180FlipNone);
                                        break;

                                    case UIKit.UIImageOrientation.Left:
                                        FileIOUtility.RotateFlip(ref m_ImgBuffer, FileIOUtility.RotateFlipType.Rotate90FlipNone);
                                        break;

                                    case UIKit.UIImageOrientation.Right:
                                        FileIOUtility.RotateFlip(ref m_ImgBuffer, FileIOUtility.RotateFlipType.Rotate270FlipNone);
                                        break;


                                }
                                BusinessLogic.ImageRotate(ref m_ImgBuffer, openItem.imageFileInfoItem.imageFileInfo);
                            }
                        }
                    }
                    finally {

                        System.Threading.Monitor.Exit(Utility.m_CritSecBaseImage);
                    }
                }

                // spImage refers to the same SKImage as m_ImgBuffer. It is disposed only after the
                // selected boxes have been given UIImages built from it.
                spImage = m_ImgBuffer;

                LanveNorUtility.Log("ckeck rotate speed <after>");
                ClassDllCapabilityData classDllCapabilityData = null;
                classDllCapabilityData = MainProcess.MainProcess.getInstance().getClassDllCapabilityData(openItem.imageFileInfoItem.imageFileInfo);
                // Cropping applies only when capability data exists, its trimming mode is above
                // zero and an image was decoded. Otherwise each selected box gets the item's full
                // ImageSize.
                if ((classDllCapabilityData != null) && (classDllCapabilityData.usTrimmingMode > 0) && (spImage != null)) {
                    UInt16 m_usNewX = 0, m_usNewY = 0, m_usNewH = 0, m_usNewW = 0;
                    // imageW and imageH hold the item's full size, and showImageW and showImageH
                    // the decoded image's size. Both pairs go through ChangeSizeWH when
                    // isSizeRotate holds, so the aspect rate is measured against the full size in
                    // a matching orientation.
                    Single imageW = ((Single)openItem.ImageSize.Width), imageH = ((Single)openItem.ImageSize.Height);
                    Single showImageW = spImage.Width, showImageH = spImage.Height;
                    bool isSizeRotate = BusinessLogic.IsSizeRotate(openItem.imageFileInfoItem.imageFileInfo);
                    if (isSizeRotate) {
                        BusinessLogic.ChangeSizeWH(ref imageW, ref imageH);
                        BusinessLogic.ChangeSizeWH(ref showImageW, ref showImageH);
                    }

                    // The shading tag buffer starts zero-filled. A first entry of 8 or 7 selects
                    // one of two fixed Bayer tables. Any other value uses the generic table for
                    // the file type, followed by checkDngVer, which can rewrite the crop corners
                    // through its ref arguments.
                    UInt16[] shadingInfo = new UInt16[4] { 0, 0, 0, 0 };
                    openItem.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.EMTAG_SHADING_INFO, ref shadingInfo);

                    if (shadingInfo[0] == 8) {
                        // Each branch derives the aspect rate from the decoded image's width and
                        // height with a zero origin, then maps it onto the full image size.
                        LanveNorUtility.getCropPosFromAspectRateTable(Const.BAYER_BF_IMAGE_NOMAL_DATAS, (Int32)imageW, (Int32)imageH, LanveNorUtility.getAspectRateFromCropPos((UInt16)showImageW, (UInt16)showImageH, 0, 0),
                                ref m_usNewX, ref m_usNewY, ref m_usNewW, ref m_usNewH);
                    } else if (shadingInfo[0] == 7) {
                        LanveNorUtility.getCropPosFromAspectRateTable(Const.BAYER_CROP_ZOOM_IMAGE_NOMAL_DATAS, (Int32)imageW, (Int32)imageH, LanveNorUtility.getAspectRateFromCropPos((UInt16)showImageW, (UInt16)showImageH, 0, 0),
                                ref m_usNewX, ref m_usNewY, ref m_usNewW, ref m_usNewH);
                    } else {
                        LanveNorUtility.getCropPosFromAspectRate((Int32)imageW, (Int32)imageH, LanveNorUtility.getAspectRateFromCropPos((UInt16)showImageW, (UInt16)showImageH, 0, 0),
                                ref m_usNewX, ref m_usNewY, ref m_usNewW, ref m_usNewH, FileIOUtility.getCropNomalSizeDataTables(openItem.imageFileInfoItem.imageFileInfo.FileType));
                        FileIOUtility.checkDngVer(openItem.imageFileInfoItem.imageFileInfo, LanveNorUtility.getAspectRateFromCropPos((UInt16)showImageW, (UInt16)showImageH, 0, 0),
                                                  (Int32)imageW, (Int32)imageH, ref m_usNewX, ref m_usNewY, ref m_usNewW, ref m_usNewH);
                    }

                    // The crop values are corners, so width is W minus X and height is H minus Y.
                    // For example, X=100, Y=50, W=6100 and H=4050 give 6000 by 4000, and with
                    // isSizeRotate the two are swapped to 4000 by 6000.
                    Microsoft.Maui.Graphics.Size size;
                    if (!isSizeRotate) {
                        size = new Microsoft.Maui.Graphics.Size(m_usNewW - m_usNewX, m_usNewH - m_usNewY);
                    } else {
                        size = new Microsoft.Maui.Graphics.Size(m_usNewH - m_usNewY, m_usNewW - m_usNewX);
                    }
                    if (pictureBoxMw.isSelectedPictureBox) {
                        pictureBoxMw.PixelSize = size;
                    }
                    if (pictureBoxSubMw.isSelectedPictureBox) {
                        pictureBoxSubMw.PixelSize = size;
                    }
                } else {
                    if (pictureBoxMw.isSelectedPictureBox) {
                        pictureBoxMw.PixelSize = new Microsoft.Maui.Graphics.Size(openItem.ImageSize.Width, openItem.ImageSize.Height);
                    }
                    if (pictureBoxSubMw.isSelectedPictureBox) {
                        pictureBoxSubMw.PixelSize = new Microsoft.Maui.Graphics.Size(openItem.ImageSize.Width, openItem.ImageSize.Height);
                    }
                }

                // Each selected box shows the decoded buffer, records the file name as its path
                // and keeps the list item it now displays.
                if (null != m_ImgBuffer) {

                    if (pictureBoxMw.isSelectedPictureBox) {
                        mainPath = openItem.FileName;
                        pictureBoxMw.Image = SkiaSharp.Views.iOS.iOSExtensions.ToUIImage(m_ImgBuffer);
                        pictureBoxMw.listViewItem = openItem;
                        // In synchronized compare mode, unless the previous view was fit-in, the
                        // other box is restored to its original image. Both boxes are then
                        // re-zoomed to the earlier magnification and scroll position.
                        if (ctmListView.isImageCompareMode && ctmListView.isImageCompareSyncMode && !tmpFitIn) {
                            // 比較表示切替でない場合
                            pictureBoxSubMw.SetOrgImage();

                            pictureBoxMw.ResetMagnification();
                            pictureBoxSubMw.ResetMagnification();
                            if (ctmListView.isImageCompareSyncMode) {
                                m_mainScrollPoint = point;
                            }
                            E_ZOOM_SIZE eZoomSize = SetZoomFromMagnification(tmpMagnification);
                            // The flag is true only when the new pixel size differs from the sub
                            // box's earlier original size and the main box's file name differs
                            // from its previous item. SetZoomFromMagnification yields E_NULL when
                            // the magnification is not one of the fixed steps.
                            pictBoxMainAndSub(eZoomSize, (pictureBoxMw.PixelSize.Width != beforeOrgSubSize.Width || pictureBoxMw.PixelSize.Height != beforeOrgSubSize.Height) && pictureBoxMw.listViewItem.FileName != beforeActiveMain.FileName, false);

                            frmToolStripBottom.ImageZoomController().Zoom(tmpMagnification);
                            // When both boxes have margins, the saved scroll point is dropped. An
                            // empty point suppresses the scroll call.
                            if (pictureBoxMw.HasMargin && pictureBoxSubMw.HasMargin) {
                                m_mainScrollPoint = CoreGraphics.CGPoint.Empty;
                            }
                            if (CGPoint.Empty != m_mainScrollPoint)
                                pictureBoxMw.ScrollToAsyncOnMainThread(m_mainScrollPoint.X, m_mainScrollPoint.Y, false);
                        }
                    }
                    if (pictureBoxSubMw.isSelectedPictureBox) {
                        subPath = openItem.FileName;
                        pictureBoxSubMw.Image = SkiaSharp.Views.iOS.iOSExtensions.ToUIImage(m_ImgBuffer);
                        pictureBoxSubMw.listViewItem = openItem;
                        if (ctmListView.isImageCompareMode && ctmListView.isImageCompareSyncMode && !tmpFitIn) {
                            pictureBoxMw.SetOrgImage();

                            pictureBoxMw.ResetMagnification();
                            pictureBoxSubMw.ResetMagnification();
                            if (ctmListView.isImageCompareSyncMode) {
                                m_mainScrollPoint = point;
                            }
                            E_ZOOM_SIZE eZoomSize = SetZoomFromMagnification(tmpMagnification);
                            // This mirrors the main box branch, comparing against the main box's
                            // earlier original size and the sub box's previous item.
                            pictBoxMainAndSub(eZoomSize, (pictureBoxSubMw.PixelSize.Width != beforeOrgMainSize.Width || pictureBoxSubMw.PixelSize.Height != beforeOrgMainSize.Height) && pictureBoxSubMw.listViewItem.FileName != beforeActiveSub.FileName, false);

                            frmToolStripBottom.ImageZoomController().Zoom(tmpMagnification);
                            if (pictureBoxMw.HasMargin && pictureBoxSubMw.HasMargin) {
                                m_mainScrollPoint = CoreGraphics.CGPoint.Empty;
                            }
                            if (CGPoint.Empty != m_mainScrollPoint)
                                pictureBoxSubMw.ScrollToAsyncOnMainThread(m_mainScrollPoint.X, m_mainScrollPoint.Y, false);
                        }
                    }

                    // The SKImage is released once the UIImages exist, and the toolbar is
                    // re-enabled only on this successful path.
                    spImage.Dispose();
                    setEnabledFrmToolStripBottom(true);
                } else {

                    // When decoding yields nothing, the path is still set to the file name, unlike
                    // setErrorInfoToPictureBox, which clears it.
                    if (pictureBoxMw.isSelectedPictureBox) {
                        lblPictBoxErrMsg.Text = this.getStringText("E_STR_MESSAGE_QUICK_NO_IMAGE");
                        lblPictBoxErrMsg.IsVisible = true;
                        mainPath = openItem.FileName;
                    }
                    if (pictureBoxSubMw.isSelectedPictureBox) {
                        lblPictBoxSubErrMsg.Text = this.getStringText("E_STR_MESSAGE_QUICK_NO_IMAGE");
                        lblPictBoxSubErrMsg.IsVisible = true;
                        subPath = openItem.FileName;
                    }
                    setEnabledFrmToolStripBottom(false);
                }
            } else {
                // Items rejected by checkDispImage keep their file name as path while the no-image
                // message is shown.
                if (pictureBoxMw.isSelectedPictureBox) {
                    lblPictBoxErrMsg.Text = this.getStringText("E_STR_MESSAGE_QUICK_NO_IMAGE");
                    lblPictBoxErrMsg.IsVisible = true;
                    mainPath = openItem.FileName;
                }
                if (pictureBoxSubMw.isSelectedPictureBox) {
                    lblPictBoxSubErrMsg.Text = this.getStringText("E_STR_MESSAGE_QUICK_NO_IMAGE");
                    lblPictBoxSubErrMsg.IsVisible = true;
                    subPath = openItem.FileName;
                }
                setEnabledFrmToolStripBottom(false);
            }
            LanveNorUtility.Log("<end>");
        }

        /// <summary>
        /// Shows the localized text for a message key in each selected box, clears that box's path
        /// and image, and disables the bottom toolbar. An unknown key produces an empty label
        /// because getStringText returns String.Empty.
        /// </summary>
        private void setErrorInfoToPictureBox(string message) {
            if (pictureBoxMw.isSelectedPictureBox) {
                lblPictBoxErrMsg.Text = this.getStringText(message);
                lblPictBoxErrMsg.IsVisible = true;
                mainPath = null;
                pictureBoxMw.clearImage();
            }

            if (pictureBoxSubMw.isSelectedPictureBox) {
                lblPictBoxSubErrMsg.Text = this.getStringText(message);
                lblPictBoxSubErrMsg.IsVisible = true;
                subPath = null;
                pictureBoxSubMw.clearImage();
            }
            setEnabledFrmToolStripBottom(false);
        }

        /// <summary>
        /// 表示できるか確認する
        /// </summary>
        /// <param name="ctmListItem"></param>
        /// <returns></returns>
        private bool checkDispImage(CtmListViewItem ctmListItem) {
            // RAW files are accepted only if they are IsDortanexImage. Quick-look RAW, in-camera
            // JPEG and quick-look data are always accepted. Unknown types are never accepted.
            bool bRetValue = false;

            if ((ctmListItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.IMAGE_RAW && ctmListItem.imageFileInfoItem.imageFileInfo.IsDortanexImage) ||
                (ctmListItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.IMAGE_QUICKLOOK_RAW ||
                  ctmListItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.IMAGE_INCAMERA_JPEG ||
                  ctmListItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.IMAGE_QUICKLOOK_DATA)) {

                bRetValue = true;
            } else if (ctmListItem.imageFileInfoItem.imageFileInfo.FileType != EmFileType.IMAGE_UNKNOWN) {
                // Other known types, including RAW that is not IsDortanexImage, are judged by
                // estimated memory: width × height × 3, doubled for 16 bits per sample. A 32-bit
                // process (IntPtr.Size 4) allows up to 180,000,000 and others allow 640,000,000.
                // For example, 6000×4000 at 16 bits gives 144,000,000 and passes both limits,
                // while 10000×8000 at 16 bits gives 480,000,000 and passes only the larger one.
                if (System.IntPtr.Size == 4) {
                    SkiaSharp.SKSizeI imageSize = FileIOUtility.GetImageSize(ctmListItem.imageFileInfoItem.imageFileInfo);
                    int size = imageSize.Width * imageSize.Height * 3;
                    UInt16 bitsPerSample = 0;
                    ctmListItem.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.EMTAG_BITSPERSAMPLE, ref bitsPerSample);
                    if (16 == bitsPerSample) {
                        size = size * 2;
                    }
                    if (size <= 180000000) {
                        bRetValue = true;
                    }
                } else {
                    SkiaSharp.SKSizeI imageSize = FileIOUtility.GetImageSize(ctmListItem.imageFileInfoItem.imageFileInfo);
                    int size = imageSize.Width * imageSize.Height * 3;
                    UInt16 bitsPerSample = 0;
                    ctmListItem.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.EMTAG_BITSPERSAMPLE, ref bitsPerSample);
                    if (16 == bitsPerSample) {
                        size = size * 2;
                    }
                    if (size <= 640000000) {
                        bRetValue = true;
                    }
                }
            }
            return bRetValue;
        }

        /// <summary>
        /// クイックチェック開始時に
        /// 設定されているスプリッターを再設定する
        /// </summary>
        private void setSplitterPositionOfQuickCheck() {
            // The divider's maximum position is the splitter's full height or width minus the
            // thumbnail size and the space reserved for the toolbar or the list panel.
            NFloat tmpMaxPos = 0.0f;
            //Toolstrop
            int toolStripHeight = 65;

            //List
            int listPanelWidth = 35;
            // With the list button on, thumbnails are forced to 110 and the list panel reserves
            // 170. With it off, thumbnails 115 wide or smaller shrink the toolbar reserve from 65
            // to 40.
            if (frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).State) {
                toolStripHeight = 65;
                listPanelWidth = 170;
                ctmListView.ThumbnailSize = new CoreGraphics.CGSize(110, 110);
            } else {
                if (ctmListView.ThumbnailSize.Width <= 115) {
                    toolStripHeight = toolStripHeight - 25;
                }
            }

            //horizontal
            if (splChangeDisp.eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                tmpMaxPos = (NFloat)(splChangeDisp.Frame.Height - ctmListView.ThumbnailSize.Height - toolStripHeight - 10);
            else if (splChangeDisp.eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_VERTICAL)
                tmpMaxPos = (NFloat)(splChangeDisp.Frame.Width - ctmListView.ThumbnailSize.Width - listPanelWidth);

            // For example, a horizontal layout with height 800, thumbnail 110 and toolbar 65 gives
            // 800 - 110 - 65 - 10 = 615, and a vertical one with width 1200, thumbnail 110 and
            // list 170 gives 920. Any other state leaves 0. The value becomes the splitter's limit
            // and is then applied as the divider position.
            splChangeDisp.m_fMaxMinPoint = tmpMaxPos;

            splChangeDisp.SetPositionOfDivider(tmpMaxPos, 0);

            // A horizontal layout also asks the navigation manager to lay the thumbnails out as a
            // single row.
            if (splChangeDisp.eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL) {
                //horizontalなら
                ctmListView.navigationManager.displayOfOneHorizontalRow();
            }

            // 対象画像選択ボタンをリストと比較表示用Splitterの間に配置する
            CGRect listBounds = splChangeDispLayout.GetLayoutBounds(ScrollViewForList);
            CGRect cmpDispBounds = splChangeDispLayout.GetLayoutBounds(splCmpDisp);
            // The button fills the gap between the compare splitter and the list. In vertical
            // layout it spans the list height and the gap from the splitter's right edge to the
            // list's left edge, so right 900 and left 940 give width 40. Otherwise it spans the
            // list width and the gap below the splitter.
            if (splChangeDisp.IsVertical) {
                btnSelectFreeItems.HeightRequest = listBounds.Height;
                btnSelectFreeItems.WidthRequest = listBounds.Left - cmpDispBounds.Right;
                splChangeDispLayout.SetLayoutBounds(btnSelectFreeItems, new Microsoft.Maui.Graphics.Rect(cmpDispBounds.Right, 0, btnSelectFreeItems.WidthRequest, btnSelectFreeItems.HeightRequest));
            } else {
                btnSelectFreeItems.HeightRequest = listBounds.Top - cmpDispBounds.Bottom;
                btnSelectFreeItems.WidthRequest = listBounds.Width;
                splChangeDispLayout.SetLayoutBounds(btnSelectFreeItems, new Microsoft.Maui.Graphics.Rect(0, cmpDispBounds.Bottom, btnSelectFreeItems.WidthRequest, btnSelectFreeItems.HeightRequest));
            }
        }


        /// <summary>
        /// ズームの倍率によってズームのステータスを返す
        /// </summary>
        /// <param name="Magnification"></param>
        /// <returns></returns>
        private E_ZOOM_SIZE SetZoomFromMagnification(float Magnification) {
            // Matching uses exact float equality against fixed steps. So 0.5 gives E_ZOOM_NORMAL,
            // 2 gives E_ZOOM_200P, and a value such as 0.3 or 0 returns E_NULL.
            E_ZOOM_SIZE zoomSize = E_ZOOM_SIZE.E_NULL;

            switch (Magnification) {
                case 6E-2F:
                    zoomSize = E_ZOOM_SIZE.E_ZOOM_MINI;
                    break;
                case 1.25E-1F:
                    zoomSize = E_ZOOM_SIZE.E_ZOOM_SMALL;
                    break;
                case 2.5E-1F:
                    zoomSize = E_ZOOM_SIZE.E_ZOOM_M_SMALL;
                    break;
                case 5E-1F:
                    zoomSize = E_ZOOM_SIZE.E_ZOOM_NORMAL;
                    break;
                case 1F:
                    zoomSize = E_ZOOM_SIZE.E_ZOOM_100P;
                    break;
                case 2F:
                    zoomSize = E_ZOOM_SIZE.E_ZOOM_200P;
                    break;
                case 3F:
                    zoomSize = E_ZOOM_SIZE.E_ZOOM_300P;
                    break;
                case 4F:
                    zoomSize = E_ZOOM_SIZE.E_ZOOM_400P;
                    break;
                case 8F:
                    zoomSize = E_ZOOM_SIZE.E_ZOOM_800P;
                    break;
                case 16F:
                    zoomSize = E_ZOOM_SIZE.E_ZOOM_1600P;
                    break;
                default:
                    break;
            }
            return zoomSize;
        }

        /// <summary>
        /// Resolves a string key through GetStringTxt4Control and returns String.Empty instead of
        /// null when no entry is found.
        /// </summary>
        private String getStringText(String stringText) {
            StringTxtData stringTxt = Utilities.Utility.GetStringTxt4Control(stringText);
            if (stringTxt != null) {
                return stringTxt.Text;
            } else {
                return String.Empty;
            }
        }

        /// <summary>
        /// iOS対象
        /// ToolStrip(画面下部)CutListView
        /// </summary>
        public void ActionCutListView() {
            // Nothing happens without a selection.
            if (this.ctmListView.SelectedItems.Count == 0) {
                return;
            }

            var copyItems = new string[this.ctmListView.SelectedItems.Count];
            var i = 0;
            var mainProcess = MainProcess.MainProcess.getInstance();
            // Files inside a folder for which isCinemaDNGFolder is true are replaced by that
            // folder's path, so the folder is handed over as a whole. Several selected files from
            // one such folder add the same folder path more than once.
            foreach (CtmListViewItem item in ctmListView.SelectedItems) {
                if (mainProcess.isCinemaDNGFolder(System.IO.Path.GetDirectoryName(item.FileName))) {
                    copyItems[i] = System.IO.Path.GetDirectoryName(item.FileName);
                } else {
                    copyItems[i] = item.FileName;
                }
                i++;
            }
            mainProcess = null;
            // The cut and copy list actions differ only in this second CopyFunc argument, which is
            // false here and true for copy. The third argument is false for list items and true in
            // the tree actions.
            CopyFunc(copyItems, false, false);
        }


        /// <summary>
        /// iOS対象
        /// ToolStrip(画面下部)CopyListView
        /// </summary>
        public void ActionCopyListView() {
            if (this.ctmListView.SelectedItems.Count == 0) {
                return;
            }

            var copyItems = new string[this.ctmListView.SelectedItems.Count];
            var i = 0;
            var mainProcess = MainProcess.MainProcess.getInstance();
            foreach (CtmListViewItem item in ctmListView.SelectedItems) {
                if (mainProcess.isCinemaDNGFolder(System.IO.Path.GetDirectoryName(item.FileName))) {
                    copyItems[i] = System.IO.Path.GetDirectoryName(item.FileName);
                } else {
                    copyItems[i] = item.FileName;
                }
                i++;
            }
            mainProcess = null;
            // Collects the same paths as ActionCutListView but passes true as the second CopyFunc
            // argument.
            CopyFunc(copyItems, true, false);
        }

        /// <summary>
        /// iOS対象
        /// ToolStrip(画面下部)PasteListView
        /// </summary>
        public void ActionPasteListView() {
            // List paste and tree paste both call the same PasteFunc.
            PasteFunc();
        }

        /// <summary>
        /// ディレクトリツリーでの右クリック削除の動作
        /// </summary>
        public void ActionDeleteFolderTreeView() {
            //ファイルシステムの監視を一時的に停止
            var mainSplitViewController = (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate);
            // File watching is paused before SemaphoreTree0 is taken and resumed only after it is
            // released, so the deletion runs with the watcher off and the tree semaphore held.
            mainSplitViewController.PauseFileWatch = true;

            SemaphoreTree0.Wait();
            deleteFolderFunc();
            SemaphoreTree0.Release();

            //ファイルシステムの監視再開
            mainSplitViewController.PauseFileWatch = false;
        }

        /// <summary>
        /// ディレクトリツリーの右クリックでフォルダを作る処理
        /// </summary>
        public void ActionNewFolderTreeView() {
            makeNewFolderFunc();
        }

        /// <summary>
        /// iOS対象
        /// ToolStrip(画面下部)CutTreeView
        /// </summary>
        public void ActionCutTreeView() {
            // A null or empty folder path ends the action. Otherwise the single folder goes to
            // CopyFunc with true as the third argument.
            var selectedPath = GetSelectedFolderPath();
            if (string.IsNullOrEmpty(selectedPath)) {
                return;
            }

            var copyItems = new[] { selectedPath };
            CopyFunc(copyItems, false, true);
        }

        /// <summary>
        /// iOS対象
        /// ToolStrip(画面下部)CopyTreeView
        /// </summary>
        public void ActionCopyTreeView() {
            var selectedPath = GetSelectedFolderPath();
            if (string.IsNullOrEmpty(selectedPath)) {
                return;
            }

            var copyItems = new[] { selectedPath };
            // Matches ActionCutTreeView except that the second CopyFunc argument is true.
            CopyFunc(copyItems, true, true);
        }

        /// <summary>
        /// iOS対象
        /// ToolStrip(画面下部)PasteTreeView
        /// </summary>
        public void ActionPasteTreeView() {
            PasteFunc();
        }
    }
}
