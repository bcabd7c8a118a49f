using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.View;

namespace LanveNor
{
    /// <summary>
    /// Multi-frame editor: its tool bar, state and callback fields, and the dialogs and shared
    /// commands it reaches through the browse window.
    /// </summary>
    public partial class X3IEditWindow
    {
        /// <summary>Engine return codes of the editing callback (0 done, 12 format not supported).</summary>
        private enum E_ERROR_CODE
        {
            OK = 0,
            UNSUPPORT = 12,
        }

        // Tool bars (set from the bar of the icon size in use)
        private CtmEwToolThumbS m_MultiCtrlRight;
        private CtmButtonRepair btnImgSave;
        private CtmButtonRepair btnInfo;
        private CtmButtonRepair btnPrt;
        private CtmButtonRepair btnRotate_L;
        private CtmButtonRepair btnRotate_R;
        private CtmButtonRepair btnX3F;
        private CtmButtonRepair btnX3I;
        private CtmButtonRepair btnAllCheck;
        private CtmButtonRepair btnReview;
        private CtmButtonRepair btnBrightness;
        private CtmButtonRepair btnBtmList;
        private CtmComboBox cmbBtmZoom;
        private CtmMultiSlider toolStripMultiSlider;
        private static CtmMultiSlider m_ThumbSlider;
        private Label lblThumbBottom2;

        // Wait after a modal dialog closes, in milliseconds
        private const int iDelayMsec = 100;
        // Thumbnail slider value of the "large" size (its maximum)
        private const int imThumbLarge_ClickValue = 20;

        // State
        private MainProcess m_mainProcess = MainProcess.getInstance();
        private string m_path = null;
        private int m_ThumbSize;
        private E_DISP_THUMB_STATUS m_DispStatus = E_DISP_THUMB_STATUS.E_DISP_Undefined;
        private int m_iExternalRetryCount = 0;
        private Image m_ImageBaseQuickCheck = null;
        private bool m_bFitInZoom = false;
        private bool IsDragging = false;
        private MouseButtons DraggingButton = MouseButtons.None;
        private int OriginX;
        private int OriginY;
        private bool m_Exposure = false;
        private ImageFileInfo m_imageFileInfo = null;
        private LanveNor.Manager.ImageProcessingManager.funcPtrPercentage m_funcProgressBarCallBack = null;
        private funcImageEditEndPtr m_funcImageEditEndCallBack = null;
        private ClassAdjustmentParameters clsAdjustmentParameters;
        private ClassDllCapabilityData clsDllCapabilityData;
        private List<ClassDllCapabilityData> clsDllCapabilityDataList;

        /// <summary>
        /// Keeps the editor's window bounds for the next start (a maximized window keeps the
        /// bounds it is restored to, a minimized one the bounds stored before), when the editor
        /// closes and when the program exits.
        /// </summary>
        public void exitMainWindow()
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                XEWindowPreference.bMaxSize = true;
                XEWindowPreference.iWindowLeft = this.Location.X + 100;
                XEWindowPreference.iWindowTop = this.Location.Y + 100;
                XEWindowPreference.iWindowRight = this.MinimumSize.Width;
                XEWindowPreference.iWindowBottom = this.MinimumSize.Height;
            }
            else
            {
                XEWindowPreference.bMaxSize = false;
                if (this.WindowState != FormWindowState.Minimized)
                {
                    XEWindowPreference.iWindowLeft = this.Location.X;
                    XEWindowPreference.iWindowTop = this.Location.Y;
                    XEWindowPreference.iWindowRight = this.Size.Width;
                    XEWindowPreference.iWindowBottom = this.Size.Height;
                }
            }
        }

        /// <summary>The photo information palette, when shown, shows the selected frame.</summary>
        public void setItemToPhotoDialogFromMain()
        {
            PhotoInfoDialog dialog = MainWindow.PhotoInfoDialogShown;
            if (dialog != null && ctmListView.SelectedItems.Count > 0)
            {
                dialog.setPhotoInfoFIleX3fInX3i(ctmListView.SelectedItems[0]);
            }
        }

        /// <summary>True when the dialog saved (closed with OK).</summary>
        private bool showSaveImageDialog()
        {
            if (ctmListView.SelectedItems.Count == 0)
            {
                return false;
            }
            SaveImageDialogXE dialog = new SaveImageDialogXE(ctmListView, this);
            bool saved = dialog.ShowDialog(this) == DialogResult.OK;
            Thread.Sleep(iDelayMsec);
            dialog.Dispose();
            return saved;
        }

        /// <summary>From this window the print source is the one item given (revItem).</summary>
        private void showPrintDialog(bool isCalledFromReview, ClassAdjustmentParameters clsAdjustParam, CtmListViewItem revItem)
        {
            PrintReviewDialog dialog = new PrintReviewDialog(ctmListView, new List<Image>(), new List<LanveNor.Common.Print.PhotoInfo>(), clsAdjustParam, isCalledFromReview, revItem);
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        /// <summary>The page setup is the browse window's (one printer setting for the program).</summary>
        private void showPrinterSettig()
        {
            MainWindow.GetInstance(null).showPrinterSettig();
        }
    }

    /// <summary>
    /// Window messages the windows handle in WndProc.
    /// </summary>
    public static class WindowsUtility
    {
        public enum WM
        {
            ACTIVATE = 0x0006,
            SYSCOMMAND = 0x0112,
        }
    }
}
