namespace LanveNor.Ui.Forms
{
    public class ProgressStatusDialogBatch : ProgressStatusDialogBase
    {
        private LanveNor.Manager.FileIOManager.EmColor m_mono = LanveNor.Manager.FileIOManager.EmColor.COLOR;

        private LanveNor.Main.MainProcess.MainProcess m_mainProcess;
        private LanveNor.Ui.View.CtmListView m_clv;
        private System.Collections.Generic.List<int> m_clvPos;
        private System.Collections.Generic.List<LanveNor.Common.EAdjustmentParameters> m_updataAdjust;
        private LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters m_AdjustBatch;
        private LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters m_AdjustParamBuckup;
        private LanveNor.Manager.FileIOManager.ImageFileInfo imageFileInfo;
        private int imageCount;
        private int imageIndex;
        private bool m_isFormClosed;
        private LanveNor.Manager.ImageProcessingManager.funcPtrPercentage m_funcProgressBarCallBack;
        private int m_cancelValue;
        private LanveNor.Main.MainProcess.funcImageEditEndPtr m_funcImageEditEndCallBack;
        private nint cpInputImage = System.IntPtr.Zero;
        private nint cpLensInfo = System.IntPtr.Zero;
        private nint objData = System.IntPtr.Zero;
        private LanveNor.Common.E_SPPA_SELECT_GROUP m_eSection = LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG;
        private nint cpCamFile = System.IntPtr.Zero;
        private bool m_isCancelClosing = true;


        public ProgressStatusDialogBatch(
            LanveNor.Ui.View.CtmListView clv,
            System.Collections.Generic.List<int> clvPos,
            LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters adjustBatch,
            LanveNor.Manager.FileIOManager.EmColor mono,
            System.Collections.Generic.List<LanveNor.Common.EAdjustmentParameters> updataAdjust,
            LanveNor.Common.E_SPPA_SELECT_GROUP eSection)
        {
            m_clv = clv;
            m_clvPos = clvPos;
            m_AdjustBatch = new LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters();
            m_AdjustParamBuckup = adjustBatch;
            m_mono = mono; // MONO flag
            m_updataAdjust = updataAdjust;
            m_eSection = eSection;
            InitializeComponent();

            initialzeMinMaxControl();

            foreach (System.Windows.Forms.Control cl in Controls)
            {
                cl.TabIndex = 0;
                cl.TabStop = false;
            }
            this.ShowInTaskbar = true;
        }

        /// <summary>
        /// [Cancel]Process
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            m_cancelValue = m_mainProcess.iApp2DllCancelID;
        }

        private void ProgressStatusDialogBatch_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // process cancel
            if (m_cancelValue == m_mainProcess.iApp2DllCancelID)
            {
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            m_isFormClosed = true;
        }

        private void ProgressStatusDialogBatch_Load(object sender, System.EventArgs e)
        {
            // Batch operation start
            lblPage.Text = string.Format("{0} of {1}", 1, 2);

            System.Threading.Tasks.Task task = System.Threading.Tasks.Task.Factory.StartNew(() => { threadAdjuctUpdate(); });
        }

        /// <summary>
        /// Closes the dialog
        /// </summary>
        private void Timer_Tick(object sender, System.EventArgs e)
        {
            Timer.Enabled = false;
            this.Close();
        }

        private void ProgressStatusDialogBatch_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            switch (m_cancelValue)
            {
                case 0:

                    if (100 == pgbProgressBar.Value && imageIndex == imageCount)
                    {
                        // Completion of all normal operations
                        m_isCancelClosing = false;
                        Timer.Interval = 20;
                        Timer.Enabled = true;

                        LanveNor.Common.LanveNorUtility.EnableWatcher();
                    }
                    break;

                case 1:
                    // cancel

                    m_isCancelClosing = false;

                    Timer.Enabled = true;
                    break;

                case -2:
                case -1:

                    // Abnormality (to be handled as cancel)
                    m_isCancelClosing = false;

                    Timer.Enabled = true;
                    break;
            }
        }

        private void ProgressStatusDialogBatch_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Cancel while processing
            if (m_isCancelClosing)
            {
                m_cancelValue = m_mainProcess.iApp2DllCancelID;
                e.Cancel = true;
            }
        }

        private void setPageValue(int iPage, int iMax)
        {
            // For paging

            // batch display update
            lblPage.Text = string.Format("{0} of {1}", iPage, iMax);

            // file type icon
            if (imageFileInfo.FileType == LanveNor.Manager.FileIOManager.EmFileType.DNG ||
                imageFileInfo.FileType == LanveNor.Manager.FileIOManager.EmFileType.DNG)
            {
                ctmPictureBoxExtensionImageProgressStatusDialog.Image = LanveNor.Properties.Resources.file_DNG;
            }
            else if (imageFileInfo.FileType == LanveNor.Manager.FileIOManager.EmFileType.FOVi)
            {
                ctmPictureBoxExtensionImageProgressStatusDialog.Image = LanveNor.Properties.Resources.X3I_ico1;
            }
            else
            {
                ctmPictureBoxExtensionImageProgressStatusDialog.Image = LanveNor.Properties.Resources.X3F_ico1;
            }

            // Batch
            // image view update
            // A copy of the list's thumbnail: the page's picture is disposed when the next page shows.
            System.Drawing.Image thumbnail = m_clv.Items[m_clvPos[iPage - 1]].ThumbnailImage;
            if (pictImage.Image != null)
            {
                // preview image release
                pictImage.Image.Dispose();
            }
            pictImage.Image = thumbnail == null ? null : new System.Drawing.Bitmap(thumbnail);
            lblFileName.Text = System.IO.Path.GetFileName(imageFileInfo.FileName);

            // Force update
            this.Refresh();
        }

        private void setProgressValue(int iPercentage)
        {
            // progress bar
            if (m_mainProcess.iDll2AppCancelDoneID != iPercentage)
                this.pgbProgressBar.Value = iPercentage;
            else
                this.pgbProgressBar.Value = 0;

            // Force update
            this.Refresh();
        }

        private int progressBarCallBack(int iPercentage, nint objData)
        {
            try
            {
                if (m_isFormClosed == false)
                {
                    Invoke(new setProgressValueDelegate(setProgressValue), iPercentage);
                }
            }
            catch  // Return the status if it fails after closing
            {
                m_cancelValue = m_mainProcess.iApp2DllCancelID;
            }

            return m_cancelValue;
        }

        private void threadAdjuctUpdate()
        {
            m_mainProcess = LanveNor.Main.MainProcess.MainProcess.getInstance();

            Invoke(new setProgressValueDelegate(setProgressValue), 0);

            imageCount = m_clvPos.Count;
            imageIndex = 0;

            LanveNor.Common.LanveNorUtility.DisableWatcher();
            while (imageIndex < imageCount && m_cancelValue == 0)
            {
                updateAdjust();
            }
        }

        private void updateAdjust()
        {
            string errMsgExtra = "";
            LanveNor.Common.EmFilterMode sharpnessMode = LanveNor.Common.EmFilterMode.CUSTOM_MODE;

            LanveNor.Ui.View.CtmListViewItem clvi = m_clv.Items[m_clvPos[imageIndex]];
            LanveNor.Manager.FileIOManager.ImageFileInfo imageFileInfoJustReread = null;
            if (m_mainProcess.reReadFileInfoIfSkip(clvi.imageFileInfoItem.imageFileInfo, ref imageFileInfoJustReread, false) != LanveNor.Manager.FileIOManager.EmReturn.OK)
            {
                // display error
                MessageBoxDialogOK messageBox = new MessageBoxDialogOK(LanveNor.Common.StringTextEnums.E_STR_MB_BATCH_TIMEOUT.ToString());
                messageBox.ShowDialog();
                messageBox.Dispose();
                nextImageUpdate();
                return;
            }
            if (imageFileInfoJustReread != null)
            {
                clvi.imageFileInfoItem.imageFileInfo = imageFileInfoJustReread;
            }

            imageFileInfo = clvi.imageFileInfoItem.imageFileInfo;

            m_AdjustParamBuckup.copy(ref m_AdjustBatch);

            LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters generationData = null;
            generationData = new LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters();

            m_funcProgressBarCallBack = new LanveNor.Manager.ImageProcessingManager.funcPtrPercentage(progressBarCallBack);
            m_funcImageEditEndCallBack = new LanveNor.Main.MainProcess.funcImageEditEndPtr(imageEditEndCallBack);

            LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters defaultAdjust = new LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters();

            if (LanveNor.Manager.FileIOManager.EmFileType.DNG == imageFileInfo.FileType ||
                LanveNor.Manager.FileIOManager.EmFileType.DNG == imageFileInfo.FileType)
            {
                LanveNor.Manager.ImageProcessingManager.StructAdjustmentParametersFloat stStructAdjustmentParametersOriginal = new LanveNor.Manager.ImageProcessingManager.StructAdjustmentParametersFloat();
                stStructAdjustmentParametersOriginal.eProcessMode = (m_mono == LanveNor.Manager.FileIOManager.EmColor.MONOCHROME) ? 1f : 0f;
                m_mainProcess.getAdjustmentParametersFromHeader(new LanveNor.Main.MainProcess.AdjustmentParametersIF(imageFileInfo), ref stStructAdjustmentParametersOriginal);
                LanveNor.Main.MainProcess.SetAdjustmentParametersUI.AdjustmentParametersStructFloatDataToClassData(defaultAdjust, stStructAdjustmentParametersOriginal, m_mainProcess.getClassDllCapabilityData(imageFileInfo));
            }
            else
            {
                LanveNor.Main.MainProcess.SetAdjustmentParametersUI.getCameraAdjustInfo(imageFileInfo, ref defaultAdjust);
            }

            //white balance
            if (m_AdjustBatch.eWhiteBalancePreset == LanveNor.Common.EWhiteBalancePreset.E_WB_UNKNOWN)
            {
                m_AdjustBatch.eWhiteBalancePreset = defaultAdjust.eWhiteBalancePreset;
                if (m_AdjustBatch.eWhiteBalancePreset == LanveNor.Common.EWhiteBalancePreset.E_WB_CUSTOM)
                    m_updataAdjust.Add(LanveNor.Common.EAdjustmentParameters.E_FID_srWhiteBalanceTemperature);
            }

            //color mode
            if (m_AdjustBatch.eColorMode == LanveNor.Common.EColorMode.E_COLOR_MODE_UNKNOWN)
            {
                m_AdjustBatch.eColorMode = defaultAdjust.eColorMode;
            }

            //aspect ratio
            if (m_AdjustBatch.eAspectRatio == LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN)
            {
                m_AdjustBatch.eAspectRatio = defaultAdjust.eAspectRatio;
            }

            cpInputImage = System.IntPtr.Zero;
            cpLensInfo = System.IntPtr.Zero;
            LanveNor.Manager.ImageProcessingManager.stRECT rcInputImagePixel = new LanveNor.Manager.ImageProcessingManager.stRECT();
            rcInputImagePixel.left = 0;
            rcInputImagePixel.top = 0;
            rcInputImagePixel.right = 0;
            rcInputImagePixel.bottom = 0;

            Invoke(new setPageValueDelegate(setPageValue), imageIndex + 1, imageCount);

            Invoke(new setProgressValueDelegate(setProgressValue), 0);

            LanveNor.Common.EProcessMode editFlag = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            if (m_mono == LanveNor.Manager.FileIOManager.EmColor.MONOCHROME)
                editFlag = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;
            m_mainProcess.setSppaLastSection(imageFileInfo, m_eSection, editFlag);

            LanveNor.Main.MainProcess.AdjustmentParametersIF adjustmentParametersIF = new LanveNor.Main.MainProcess.AdjustmentParametersIF(imageFileInfo);

            adjustmentParametersIF.setBrirerelSection(m_eSection);

            LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters adjustImgParam = m_mainProcess.createAdjustParamBatch(m_AdjustBatch, m_updataAdjust, adjustmentParametersIF);
            adjustImgParam.eProcessMode = editFlag;
            m_mainProcess.setX3FAdjustmentParametersBatch(imageFileInfo, adjustImgParam, m_updataAdjust);

            Invoke(new setProgressValueDelegate(setProgressValue), 2);  // for adjustParam (2%)

            bool ret = false;
            if (ret == false)
            {
                adjustmentParametersIF.Dispose();
                nextImageUpdate();
                return;
            }
            else
            {
                m_mainProcess.getAdjustmentParametersFirstGeneration(sharpnessMode, 0, errMsgExtra, adjustmentParametersIF, ref generationData);
                //trim
                if (generationData.eAspectRatio != m_AdjustBatch.eAspectRatio)
                {
                    if (LanveNor.Manager.FileIOManager.EmFileType.DNG == imageFileInfo.FileType || LanveNor.Manager.FileIOManager.EmFileType.DNG == imageFileInfo.FileType)
                    {
                        generationData.eAspectRatio = m_AdjustBatch.eAspectRatio;
                    }
                    else
                    {
                        if (m_AdjustBatch.eAspectRatio != LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN)
                        {
                            generationData.eAspectRatio = LanveNor.Common.LanveNorUtility.GetAspectRatioSetting(
                                generationData.usTrimmingLeft,
                                generationData.usTrimmingTop,
                                generationData.usTrimmingRight,
                                generationData.usTrimmingBottom,
                                adjustmentParametersIF.cFileInfo.DataFormat);
                        }
                    }
                }
                adjustmentParametersIF.Dispose();

                Invoke(new setProgressValueDelegate(setProgressValue), 4);  // for getGenerationAdjustInfo (2%)
                if (generationData.usTrimmingRight - generationData.usTrimmingLeft != 0)
                {
                    generationData.usWidth = (ushort)((generationData.usTrimmingRight - generationData.usTrimmingLeft) / 4);
                    generationData.usHeight = (ushort)((generationData.usTrimmingBottom - generationData.usTrimmingTop) / 4);
                }
                else
                {
                    generationData.usWidth = (ushort)(imageFileInfo.FileHeader.imageRows / 4);
                    generationData.usHeight = (ushort)(imageFileInfo.FileHeader.imageColumns / 4);
                }

                //dll parameter setting
                generationData.uiDevelopingDesignation = 4;

                m_mainProcess.getEditImage(LanveNor.Common.E_RPEventID.E_RP_EVENT_NONE, generationData, imageFileInfo, m_funcProgressBarCallBack, objData, m_funcImageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, this);
            }
        }

        /// <summary>
        /// Image processing completion callback
        /// </summary>
        /// <param name="bmOutputImage">processed bitmap</param>
        private void imageEditEndCallBack(nint cpInputImage, nint cpLensInfo, System.Drawing.Bitmap bmOutputImage, LanveNor.Manager.ImageProcessingManager.stRECT rcInputImagePixel, nint cpCamFile, int returnStatus, LanveNor.Main.MainProcess.FuncImagePram param)
        {
            switch (returnStatus)
            {
                case 0:  // succeeded
                case 12: // succeeded after cancel

                    try
                    {
                        if (System.IntPtr.Zero != cpInputImage)
                        {
                            m_mainProcess.returnInitialSurface();
                        }

                        if (System.IntPtr.Zero != cpLensInfo)
                        {
                            System.Runtime.InteropServices.Marshal.FreeHGlobal(cpLensInfo);
                            cpLensInfo = System.IntPtr.Zero;
                        }

                        if (System.IntPtr.Zero != cpCamFile)
                        {
                            System.Runtime.InteropServices.Marshal.FreeHGlobal(cpCamFile);
                            cpCamFile = System.IntPtr.Zero;
                        }

                        if (m_cancelValue != -1)
                        {
                            if (bmOutputImage != null)
                            {
                                uint unValue = 0;
                                if (imageFileInfo.getTagValue(LanveNor.Manager.FileIOManager.EmTagID.TAG_ORIENTATION, ref unValue) == LanveNor.Manager.FileIOManager.EmReturn.OK)
                                {
                                    switch (unValue)
                                    {
                                        case 90:
                                            bmOutputImage.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                                            break;
                                        case 180:
                                            bmOutputImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                                            break;
                                        case 270:
                                            bmOutputImage.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                                            break;
                                        default:
                                            break;
                                    }
                                }

                                imageFileInfo.SaveJpgTiff = false;
                                m_mainProcess.setThumbnailImage(imageFileInfo, m_mono, bmOutputImage);
                                bmOutputImage.Dispose();
                                bmOutputImage = null;
                            }

                            m_mainProcess.finalizeEditImage(imageFileInfo, true, param.clsAdjustmentParameters.usWindowID, LanveNor.Common.E_FREE_DLL.E_FREE_DLL_WINDOW);

                            if (returnStatus == 0)
                            {
                                Invoke(new setProgressValueDelegate(setProgressValue), 80);  // for image processing (80%)

                                imageIndex++;

                                // end of batch processing

                                Invoke(new setProgressValueDelegate(setProgressValue), 100);  // for cleaning (20%)
                            }
                            else
                            {
                                if (m_isFormClosed == false)
                                {
                                    Invoke(new execCloseDelegate(execClose));
                                }
                            }
                        }
                    }
                    catch (LanveNor.Common.LanveNorException spe)
                    {
                        spe.strFileName = imageFileInfo.FileName;
                        throw spe;
                    }
                    catch (System.Exception e)
                    {
                        LanveNor.Common.LanveNorException.throwDortanexException(e, imageFileInfo.FileName);
                    }

                    break;

                // Errors
                default:
                    LanveNor.Common.E_ErrMsgID errId = LanveNor.Ui.Utilities.Utility.chgErrMsgId(returnStatus);
                    Invoke(new LanveNor.Ui.Common.ErrDialog.showErrDialoDelegate(LanveNor.Ui.Common.ErrDialog.showErrDialog), errId, "[" + imageFileInfo.FileName + "]", this, null);

                    break;
            }
        }

        private void nextImageUpdate()
        {
            try
            {
                Invoke(new setProgressValueDelegate(setProgressValue), 80);  // for image processing (80%)

                if (m_cancelValue == -1)
                {
                    // end of batch processing
                    return;
                }

                imageIndex++;

                // end of batch processing

                Invoke(new setProgressValueDelegate(setProgressValue), 100);  // for cleaning (20%)
            }
            catch (LanveNor.Common.LanveNorException spe)
            {
                spe.strFileName = imageFileInfo.FileName;
                throw spe;
            }
            catch (System.Exception e)
            {
                LanveNor.Common.LanveNorException.throwDortanexException(e, imageFileInfo.FileName);
            }
        }

        private delegate void execCloseDelegate();
        private void execClose()
        {
            if (pictImage.Image != null)
            {
                // preview image release
                pictImage.Image.Dispose();
                pictImage.Image = null;
            }
            Close();
        }

        private delegate void setPageValueDelegate(int iPage, int iMax);
        private delegate void setProgressValueDelegate(int iPercentage);
        private delegate void showErrDialogDelegate(LanveNor.Common.E_ErrMsgID eErrMsgId, string strSubMes, object form);

        private bool isAspectUpdateItem(uint dataFormat, LanveNor.Common.E_ASPECT_RATIO_SETTING aspectRatio)
        {
            bool bRet = true;
            switch (aspectRatio)
            {
                case LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1:
                case LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9:
                case LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_3:
                    if (dataFormat == 41 || dataFormat == 42)
                    {
                        bRet = false;
                    }
                    break;
                case LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2:
                case LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_5:
                    if (dataFormat < 39 || dataFormat > 42)
                    {
                        bRet = false;
                    }
                    break;
        }

            return bRet;
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressStatusDialogBatch));
            this.lblDevAndSave = new LanveNor.Ui.Control.CtmShadowLabel();
            this.btnCancel = new LanveNor.Ui.Control.CtmCmnButton();
            this.lblPage = new LanveNor.Ui.Control.CtmShadowLabel();
            this.Timer = new System.Windows.Forms.Timer(this.components);
            this.ctmPictureBoxThumbnailFrameProgressStatusDialog = new System.Windows.Forms.PictureBox();
            this.ctmPictureBoxExtensionImageProgressStatusDialog = new System.Windows.Forms.PictureBox();
            this.pictImage = new System.Windows.Forms.PictureBox();
            this.lblFileName = new System.Windows.Forms.Label();
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MinimizeBox = true;
            this.MaximizeBox = false;
            ((System.ComponentModel.ISupportInitialize)(this.ctmPictureBoxThumbnailFrameProgressStatusDialog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctmPictureBoxExtensionImageProgressStatusDialog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictImage)).BeginInit();
            this.SuspendLayout();
            // 
            // pgbProgressBar
            // 
            this.pgbProgressBar.Location = new System.Drawing.Point(175, 84);
            // 
            // lblDevAndSave
            // 
            this.lblDevAndSave.BackColor = System.Drawing.Color.Transparent;
            this.lblDevAndSave.Location = new System.Drawing.Point(173, 31);
            this.lblDevAndSave.Name = "lblDevAndSave";
            this.lblDevAndSave.Shadow = true;
            this.lblDevAndSave.Size = new System.Drawing.Size(152, 20);
            this.lblDevAndSave.TabIndex = 0;
            this.lblDevAndSave.TabStop = false;
            this.lblDevAndSave.Text = "E_STR_BATCH_SAVE_SETTING";
            this.lblDevAndSave.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.lblDevAndSave.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblDevAndSave.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.bSeton = false;
            this.btnCancel.clickImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.clickImage")));
            this.btnCancel.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(133, 174);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.nonactive = ((System.Drawing.Image)(resources.GetObject("btnCancel.nonactive")));
            this.btnCancel.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.onrolloverImage")));
            this.btnCancel.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.onStayImage")));
            this.btnCancel.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.rolloverImage")));
            this.btnCancel.Size = new System.Drawing.Size(95, 22);
            this.btnCancel.stayImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.stayImage")));
            this.btnCancel.Tab = false;
            this.btnCancel.TabIndex = 0;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "E_STR_PROGDLG_CANCEL";
            this.btnCancel.ticked = false;
            this.btnCancel.ToneDown = false;
            this.btnCancel.Universal = true;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblPage
            // 
            this.lblPage.BackColor = System.Drawing.Color.Transparent;
            this.lblPage.Location = new System.Drawing.Point(173, 55);
            this.lblPage.Name = "lblPage";
            this.lblPage.Shadow = true;
            this.lblPage.Size = new System.Drawing.Size(152, 20);
            this.lblPage.TabIndex = 0;
            this.lblPage.TabStop = false;
            this.lblPage.Text = "E_STR_PROGDLG_PAGE";
            this.lblPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.lblPage.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblPage.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // Timer
            // 
            this.Timer.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // ctmPictureBoxThumbnailFrameProgressStatusDialog
            // 
            this.ctmPictureBoxThumbnailFrameProgressStatusDialog.BackColor = System.Drawing.Color.FromArgb(37, 37, 37);
            this.ctmPictureBoxThumbnailFrameProgressStatusDialog.Location = new System.Drawing.Point(17, 16);
            this.ctmPictureBoxThumbnailFrameProgressStatusDialog.Name = "ctmPictureBoxThumbnailFrameProgressStatusDialog";
            this.ctmPictureBoxThumbnailFrameProgressStatusDialog.Size = new System.Drawing.Size(122, 120);
            this.ctmPictureBoxThumbnailFrameProgressStatusDialog.TabIndex = 7;
            this.ctmPictureBoxThumbnailFrameProgressStatusDialog.TabStop = false;
            // 
            // ctmPictureBoxExtensionImageProgressStatusDialog
            // 
            this.ctmPictureBoxExtensionImageProgressStatusDialog.BackColor = System.Drawing.Color.FromArgb(37, 37, 37);
            this.ctmPictureBoxExtensionImageProgressStatusDialog.Location = new System.Drawing.Point(110, 19);
            this.ctmPictureBoxExtensionImageProgressStatusDialog.Name = "ctmPictureBoxExtensionImageProgressStatusDialog";
            this.ctmPictureBoxExtensionImageProgressStatusDialog.Size = new System.Drawing.Size(28, 14);
            this.ctmPictureBoxExtensionImageProgressStatusDialog.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ctmPictureBoxExtensionImageProgressStatusDialog.TabIndex = 8;
            this.ctmPictureBoxExtensionImageProgressStatusDialog.TabStop = false;
            // 
            // pictImage
            // 
            this.pictImage.BackColor = System.Drawing.Color.FromArgb(37, 37, 37);
            this.pictImage.Location = new System.Drawing.Point(22, 41);
            this.pictImage.Name = "pictImage";
            this.pictImage.Size = new System.Drawing.Size(112, 73);
            this.pictImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictImage.TabIndex = 9;
            this.pictImage.TabStop = false;
            // 
            // lblFileName
            // 
            this.lblFileName.AutoEllipsis = true;
            this.lblFileName.BackColor = System.Drawing.Color.FromArgb(37, 37, 37);
            this.lblFileName.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileName.ForeColor = System.Drawing.Color.White;
            this.lblFileName.Location = new System.Drawing.Point(21, 120);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(114, 12);
            this.lblFileName.TabIndex = 10;
            this.lblFileName.Text = "FileName";
            // 
            // ProgressStatusDialogBatch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(361, 212);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.pictImage);
            this.Controls.Add(this.ctmPictureBoxExtensionImageProgressStatusDialog);
            this.Controls.Add(this.ctmPictureBoxThumbnailFrameProgressStatusDialog);
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblDevAndSave);
            this.Name = "ProgressStatusDialogBatch";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressStatusDialogBatch_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProgressStatusDialogBatch_FormClosed);
            this.Load += new System.EventHandler(this.ProgressStatusDialogBatch_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ProgressStatusDialogBatch_Paint);
            this.Controls.SetChildIndex(this.pgbProgressBar, 0);
            this.Controls.SetChildIndex(this.lblDevAndSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblPage, 0);
            this.Controls.SetChildIndex(this.ctmPictureBoxThumbnailFrameProgressStatusDialog, 0);
            this.Controls.SetChildIndex(this.ctmPictureBoxExtensionImageProgressStatusDialog, 0);
            this.Controls.SetChildIndex(this.pictImage, 0);
            this.Controls.SetChildIndex(this.lblFileName, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ctmPictureBoxThumbnailFrameProgressStatusDialog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctmPictureBoxExtensionImageProgressStatusDialog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictImage)).EndInit();
            this.ResumeLayout(false);
        }

        private LanveNor.Ui.Control.CtmShadowLabel lblDevAndSave;
        private LanveNor.Ui.Control.CtmCmnButton btnCancel;
        private LanveNor.Ui.Control.CtmShadowLabel lblPage;
        private System.Windows.Forms.Timer Timer;
        private System.Windows.Forms.PictureBox ctmPictureBoxThumbnailFrameProgressStatusDialog;
        private System.Windows.Forms.PictureBox ctmPictureBoxExtensionImageProgressStatusDialog;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.PictureBox pictImage;
    }
}
