/*
 * Base page for modal progress dialogs that a MainProcess drives. Derived dialogs register their
 * progress bar and page widgets through the Initialize methods. Progress updates are queued onto
 * the main thread, and each update method returns m_CancelValue so the caller can see a cancel
 * request. DisplayThumbnail shows the current item's thumbnail, a file-type icon, its name and an
 * "n of total" counter.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;

using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Ui.Common;

using LanveNor.Main;
using LanveNor.Manager;
using LanveNor.Manager.FileIOManager;

using LanveNor.Ui.Resource;

using Image = Microsoft.Maui.Controls.Image;
using Microsoft.Maui.Controls.Handlers;
using UIKit;
using System.IO;
using SkiaSharp;

namespace LanveNor.Ui.Forms
{
    public class ProgressStatusDialogBaseController : CtmPage4Modal
    {
        protected MainProcess.MainProcess m_MainProcess;
        protected int m_CancelValue;
        protected bool m_bCancelDone;
        protected ProgressBar m_ProgressBar;

        protected Image m_ImgThumb;
        protected Image m_ImgExt;
        protected Label m_LblFileName;
        protected Label m_LblPage;

        public ProgressStatusDialogBaseController()
        {
            Initialize();
        }

        void Initialize()
        {
            m_bCancelDone = false;
        }

        ~ProgressStatusDialogBaseController()
        {
            m_ImgThumb = null;
            m_ImgExt = null;
            m_ProgressBar = null;
            m_LblFileName = null;
            m_LblPage = null;
        }

        protected void InitializeProgressBar(ProgressBar prog)
        {
            m_ProgressBar = prog;
        }
        
        /// <summary>
        /// Nothing is updated once m_CancelValue equals the main process's cancel ID, and negative
        /// percents are ignored. A value of 45 becomes a bar value of 0.45.
        /// </summary>
        public int updateProgressValue(int iPercent)
        {
            if (m_CancelValue != m_MainProcess.iApp2DllCancelID)
            {
                if (0 <= iPercent)
                {
                    // The update is queued rather than run inline, so this method returns without
                    // waiting for the bar to change. m_ProgressBar is checked again when the
                    // queued work runs.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        if (m_ProgressBar != null) m_ProgressBar.Progress = ((double)iPercent) / 100;
                    });
                }
            }
            return m_CancelValue;
        }

        protected int updateProgressValue(double dPercent)
        {
            if (m_CancelValue != m_MainProcess.iApp2DllCancelID)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    if (m_ProgressBar != null)
                    {
                        m_ProgressBar.Progress = ((double)dPercent) / 100;

                        var win = this.Window.Handler?.PlatformView as UIWindow;
                        // At 100% or more, when the platform window is missing or not visible, the
                        // modal window is flagged IsModalCanceled and its page gets retCode 0. A
                        // visible window is left as it is.
                        if (m_ProgressBar.Progress >= 1.0)
                        {
                            if (win == null || MacOSUtilsMgr.IsWindowVisible(win) == false)
                            {
                                var vm_window = this.Window as CtmModalWnd;
                                vm_window.IsModalCanceled = true;
                                (vm_window.Page as CtmPage4Modal).retCode = 0;
                            }
                        }
                    }
                });
            }
            return m_CancelValue;
        }

        protected void InitializePageItems(Label lblPage, Image imgThumb, Image imgExtension, Label lblFileName)
        {
            m_ImgThumb = imgThumb;
            m_ImgExt = imgExtension;
            m_LblFileName = lblFileName;
            m_LblPage = lblPage;
        }

        protected void DisplayThumbnail(CtmListViewItem item, int nIdx, int nTotal)
        {
            SKImage thumb = null;
            // A cached thumbnail is used as is. Otherwise one is fetched from the main process and
            // rotated according to the file's info. The fetched thumbnail is not stored back on
            // the item, so each call fetches again.
            if (item.imageFileInfoItem.imageThumb != null)
            {
                thumb = item.imageFileInfoItem.imageThumb;
            }
            else
            {
                m_MainProcess.getThumbnailImage(item.imageFileInfoItem.imageFileInfo.FileName, ref thumb, item.imageFileInfoItem.imageFileInfo);
                if (thumb != null)
                {
                    BusinessLogic.ImageRotate(ref thumb, item.imageFileInfoItem.imageFileInfo);
                }
            }
            if (thumb != null)
            {
                MemoryStream memoryStream = new MemoryStream();
                // The stream factory encodes the SKImage each time MAUI asks for a stream, so the
                // image must stay undisposed while the source is in use.
                ImageSource srcImage = ImageSource.FromStream(() =>
                {
                    return thumb.Encode().AsStream();
                });
                if (srcImage != null)
                {
                    m_ImgThumb.Source = srcImage;
                }
                srcImage = null;
            }

            //Image
            string file = "";
            // File types without a case leave the icon name empty; both DNG variants share one
            // icon.
            switch (item.imageFileInfoItem.imageFileInfo.FileType)
            {
                case EmFileType.TYPE_JPG: file = "jpg_ico.png"; break;
                case EmFileType.TYPE_TIFF_ALL: file = "tiff_ico.png"; break;
                case EmFileType.TYPE_X3F: file = "x3f_ico.png"; break;
                case EmFileType.TYPE_X3I: file = "x3i_ico.png"; break;
                case EmFileType.TYPE_AVI: file = "avi_ico.png"; break;
                case EmFileType.TYPE_DNG_UNCOMP_RAW:
                case EmFileType.TYPE_DNG_JPEG_LYJ: file = "file_dng.png"; break;
                case EmFileType.TYPE_CINEMADNG: file = "file_cinemadng.png"; break;
            }
            m_ImgExt.Source = file;

            m_LblFileName.Text = item.Text;
            // nIdx is zero-based, so nIdx 2 with nTotal 10 shows "3 of 10".
            m_LblPage.Text = string.Format("{0} of {1}", nIdx + 1, nTotal);
        }
    }
}
