/*
 * Refreshes the review window's item information and restores its menu and zoom state after an
 * edit. UpdateAllItemInfo refreshes this window, then passes the change to the main window's
 * thumbnail text and its photo dialog. windowInfoUpdateAfterEdit consumes two one-shot flags, the
 * full-resolution dialog's interrupt flag and isBinning, so each follow-up runs once per setting.
 * checkReviewImageFile decides whether the current review image size is one of the fixed sizes for
 * the file type and version. Dispose releases designer components, calls deleteEventHandler, and
 * then hands off to the base form.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Manager;
using FileIOManager = LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;

//----- 2016/10/20 Modify  FA2JpnMain08-014 -----//
//----- 2016/10/20 Modify  FA2JpnMain08-014 -----//
namespace LanveNor
{
    public partial class ReviewWindow : Form
    {
        #region normal method

        /// <summary>
        /// update rev window view
        /// </summary>
        public void UpdateAllItemInfo()
        {
            // Refreshes this window's own item info before the main window is asked to update.
            updateRevItemInfo();
            // The main window comes from its static GetInstance with a null argument, and that one
            // reference serves both updates below.
            MainWindow mw = MainWindow.GetInstance(null);

            // 2018/06/11 Modify JPNTI-0274 S
            mw.ThumbUpperTextUpdate();
            // 2018/06/11 Modify JPNTI-0274 E

            mw.setItemToPhotoDialogFromRev(this, Item);
        }

        // ----- JPNMain06-158 ADD S ----- //
        private void windowInfoUpdateAfterEdit()
        {
            // A disposed window returns at once, so neither the controls nor the full-resolution
            // dialog below are touched after disposal.
            if (this.IsDisposed)
            {
                return;
            }

            if (this.m_dialogFullRes != null)
            {
                // If the full-resolution dialog had an interrupted start, the palette edit image
                // is requested again, with false as the second argument.
                if (m_dialogFullRes.isInterruptStart)
                {
                    getEditImageRequest(E_RPEventID.E_RP_EVENT_PALETTE, false);
                }
                // The flag is cleared whether or not it was set, so the request above fires at
                // most once per interrupted start.
                this.m_dialogFullRes.isInterruptStart = false;
            }

            // Each menu's DropDownOpening handler is called directly with null event arguments, so
            // whatever menu state those handlers set is refreshed without the user opening the
            // menus.
            menuFile_DropDownOpening(this, null);
            menuEdit_DropDownOpening(this, null);
            menuDisp_DropDownOpening(this, null);
            menuAdjut_DropDownOpening(this, null);

            if (this.isBinning)
            {
                // Ratio of the displayed image width to the rotated base image width; for example,
                // an 800-pixel-wide display of a 1600-pixel base gives 0.5.
                float rate = (float)pictBox.ImageRectangle.Width / (float)this.ImageBaseSizeRotate.Width;

                // An exact ratio of 1 selects entry 4 of the zoom list; any other ratio is written
                // into the box as text instead.
                if (rate == 1)
                {
                    m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 4;
                }
                else
                {
                    // P1 formats the ratio as a percentage with one decimal, so 0.5 becomes 50.0
                    // with the culture's percent sign, followed by a trailing space.
                    m_MultiCtrlRight.ctmCmbZoom.SelectedText = rate.ToString("P1") + " ";
                }

                // Clearing the flag makes later calls skip this zoom update until isBinning is set
                // again.
                this.isBinning = false;
            }
        }
        // ----- JPNMain06-158 ADD E ----- //

        /// <summary>
        /// Check Picture Box Region Size
        /// </summary>
        /// <param name="uiVersion"></param>
        /// <param name="fileType"></param>
        /// <returns></returns>
        private bool checkReviewImageFile(uint uiVersion, FileIOManager.EmFileType fileType)
        {
            // Starts true, so any file type other than NON or JPEG with a version below 0x40000 is
            // accepted without a size check.
            bool result = true;
            Size checkSize = this.getRevImageSize();
            if (fileType == FileIOManager.EmFileType.NON)
            {
                // FirstOrDefault yields a default pair whose Value is null when nothing matches,
                // so a non-null Value means some entry's first size has the same right and bottom
                // as the image width and height.
                result = Const.BAYER_FRAME_NOMAL_DATAS.FirstOrDefault(data =>
                {
                    return checkSize.Width.CompareTo((int)data.Value[0].usRight) == 0
                        && checkSize.Height.CompareTo((int)data.Value[0].usBottom) == 0;
                }
                ).Value != null;

                // The crop-zoom frame table is searched only when the normal frame table found no
                // match.
                if (!result)
                {
                    result = Const.BAYER_CROP_ZOOM_FRAME_NOMAL_DATAS.FirstOrDefault(data =>
                    {
                        return checkSize.Width.CompareTo((int)data.Value[0].usRight) == 0
                            && checkSize.Height.CompareTo((int)data.Value[0].usBottom) == 0;
                    }
                    ).Value != null;
                }
            }
            else if (fileType == FileIOManager.EmFileType.JPEG)
            {
                // JPEG sizes are checked against the normal, crop-zoom and BF image tables in that
                // order, stopping at the first match.
                result = Const.BAYER_IMAGE_NOMAL_DATAS.FirstOrDefault(data =>
                {
                    return checkSize.Width.CompareTo((int)data.Value[0].usRight) == 0
                        && checkSize.Height.CompareTo((int)data.Value[0].usBottom) == 0;
                }
                ).Value != null;

                if (!result)
                {
                    result = Const.BAYER_CROP_ZOOM_IMAGE_NOMAL_DATAS.FirstOrDefault(data =>
                    {
                        return checkSize.Width.CompareTo((int)data.Value[0].usRight) == 0
                            && checkSize.Height.CompareTo((int)data.Value[0].usBottom) == 0;
                    }
                    ).Value != null;
                }

                if (!result)
                {
                    result = Const.BAYER_BF_IMAGE_NOMAL_DATAS.FirstOrDefault(data =>
                    {
                        return checkSize.Width.CompareTo((int)data.Value[0].usRight) == 0
                            && checkSize.Height.CompareTo((int)data.Value[0].usBottom) == 0;
                    }
                    ).Value != null;
                }
            }
            else if (0x40000u <= uiVersion || fileType == FileIOManager.EmFileType.NON)
            {
                // extend mode
                if (checkSize.Width.CompareTo((int)Const.F23_HI_IMAGE_SIZE_NORMAL[3].usRight) != 0
                    || checkSize.Height.CompareTo((int)Const.F23_HI_IMAGE_SIZE_NORMAL[3].usBottom) != 0)
                {
                    // half mode
                    if (checkSize.Width.CompareTo((int)Const.F23_LO_IMAGE_SIZE_NORMAL[3].usRight) != 0
                        || checkSize.Height.CompareTo((int)Const.F23_LO_IMAGE_SIZE_NORMAL[3].usBottom) != 0)
                    {
                        // TIGER hi mode(crop on)
                        if (checkSize.Width.CompareTo((int)Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[0].usRight) != 0
                            || checkSize.Height.CompareTo((int)Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[0].usBottom) != 0)
                        {
                            // TIGER hi mode(crop off)
                            if (checkSize.Width.CompareTo((int)Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[0].usRight) != 0
                                || checkSize.Height.CompareTo((int)Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[0].usBottom) != 0)
                            {
                                // TIGER lo mode(crop on)
                                if (checkSize.Width.CompareTo((int)Const.TIGER_LO_CROP_ON_IMAGE_SIZE_NORMAL[0].usRight) != 0
                                    || checkSize.Height.CompareTo((int)Const.TIGER_LO_CROP_ON_IMAGE_SIZE_NORMAL[0].usBottom) != 0)
                                {
                                    // TIGER lo mode(crop off)
                                    if (checkSize.Width.CompareTo((int)Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[0].usRight) != 0
                                        || checkSize.Height.CompareTo((int)Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[0].usBottom) != 0)
                                    {
                                        // Reached only when the size matches none of the six fixed
                                        // sizes: index 3 of the two F23 tables and index 0 of the
                                        // four TIGER tables.
                                        result = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, when disposing is
            // true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // event handler liberation
            deleteEventHandler();
            // deleteEventHandler runs whether or not disposing is true, and the base form's
            // dispose comes last.
            base.Dispose(disposing);
        }

        #endregion normal method
    }
}
