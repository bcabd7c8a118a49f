/*
 * Saves a list of images to one folder as a modal progress dialog, running the whole save on a
 * thread-pool task that starts when the form loads. For each item the worker thread builds the
 * output path, shows page and name on the UI thread, and asks about an existing file. It then
 * either writes a given preview image directly or has the engine develop the item and waits for
 * the engine's end callback before writing. The worker and the UI thread share m_cancelValue,
 * which the Cancel button, the overwrite question and the engine's progress callback all read or
 * set. At the end the dialog closes itself on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 画像保存の進捗ダイアログ
    /// The images to save are developed one after the other by the engine (a save request) with
    /// the chosen settings, and each developed image is written by MainProcess.saveImageFile as
    /// JPEG or TIFF (the extension) with the save dialog's IFD. A file that exists already is
    /// overwritten after the question (Yes, No, all, Cancel) unless the overwrite warning is off.
    /// The dialog closes with OK when at least one file was written, otherwise with Cancel.
    /// </summary>
    public class ProgressStatusDialogSaveImage : ProgressStatusDialogBase
    {
        /// <summary>
        /// Preference key whose value "0" means existing files are overwritten without asking.
        /// </summary>
        private const string kOverWrite = "Warning/FileOverWriteAlert";

        /// <summary>
        /// A private copy, so changes to the caller's list after construction do not alter the
        /// items this run iterates.
        /// </summary>
        private readonly List<CtmListViewItem> m_itemList;
        private readonly string m_outPath;
        private readonly Ifd m_ifdBase;
        private readonly EmFilterMode m_filterMode;
        private readonly string m_extension;
        private readonly bool m_x3fChecked;
        private readonly string m_fileName;
        private readonly string m_customColorName;
        private readonly string m_customMonoName;
        private readonly ClassAdjustmentParameters m_clAdjustParam;
        private readonly E_SPPA_SELECT_GROUP m_eSection;
        private readonly Image m_image;
        private readonly E_RPProgressStatusDialogSave m_eSaveEvent;

        /// <summary>
        /// Set in the Load handler, so it is null until the form has loaded; isCancel and the
        /// Cancel button depend on it.
        /// </summary>
        private MainProcess m_mainProcess;
        /// <summary>
        /// Compared against the process's cancel ID by isCancel and returned to the engine from the
        /// progress callback. The UI thread, the overwrite question and the worker all touch it.
        /// </summary>
        private int m_cancelValue;
        /// <summary>
        /// Once the all button has been chosen, it stays true for the rest of the run and
        /// suppresses every later question.
        /// </summary>
        private bool m_bOverWriteAll;
        /// <summary>
        /// Filled by the worker thread with each output path whose save returned 0. It decides the
        /// dialog result.
        /// </summary>
        private readonly List<string> m_savedFiles = new List<string>();

        private CtmShadowLabel lblFileName;
        private CtmShadowLabel lblPage;
        private PictureBox pictThumb;
        private CtmCmnButton btnCancel;

        /// <param name="itemList">保存する画像</param>
        /// <param name="outPath">保存先フォルダ</param>
        /// <param name="ifd">保存設定（保存ダイアログで作成したIFD）</param>
        /// <param name="filterMode">現像設定（撮影時設定/オート/カスタム）</param>
        /// <param name="extension">拡張子（.jpg / .tif）</param>
        /// <param name="x3fChecked">現像設定を X3F に保存する</param>
        /// <param name="imageThumb">情報バーのサムネイル</param>
        /// <param name="fileName">保存ファイル名（null: 各画像のファイル名）</param>
        /// <param name="customColorName">カスタム設定名（カラー）</param>
        /// <param name="customMonoName">カスタム設定名（モノクローム）</param>
        /// <param name="showInfoBar">サムネイルを表示する</param>
        /// <param name="clAdjustParam">レビューの現像パラメータ（null: 画像ごとに作成）</param>
        /// <param name="eSection">SPPA グループ</param>
        /// <param name="image">保存する画像（回転したプレビュー）</param>
        /// <param name="eSaveEvent">OTHER: image をそのまま保存する</param>
        /// <param name="ownerWindow">中央に表示するウィンドウ</param>
        public ProgressStatusDialogSaveImage(List<CtmListViewItem> itemList, string outPath, Ifd ifd, EmFilterMode filterMode, string extension,
                                             bool x3fChecked, Image imageThumb, string fileName, string customColorName, string customMonoName,
                                             bool showInfoBar, ClassAdjustmentParameters clAdjustParam, E_SPPA_SELECT_GROUP eSection, Image image,
                                             E_RPProgressStatusDialogSave eSaveEvent, Form ownerWindow)
        {
            m_itemList = new List<CtmListViewItem>(itemList);
            m_outPath = outPath;
            m_ifdBase = ifd;
            m_filterMode = filterMode;
            m_extension = extension;
            m_x3fChecked = x3fChecked;
            m_fileName = fileName;
            m_customColorName = customColorName;
            m_customMonoName = customMonoName;
            m_clAdjustParam = clAdjustParam;
            m_eSection = eSection;
            m_image = image;
            m_eSaveEvent = eSaveEvent;

            InitializeComponent();
            pictThumb.Image = imageThumb;
            // The thumbnail is shown only when the info bar is requested and a thumbnail exists.
            pictThumb.Visible = showInfoBar && imageThumb != null;

            // Centres on the owner, e.g. owner Left 100, Width 800, dialog Width 300 gives Left
            // 100 + (800 - 300) / 2 = 350.
            if (ownerWindow != null)
            {
                StartPosition = FormStartPosition.Manual;
                Left = ownerWindow.Left + (ownerWindow.Width - Width) / 2;
                Top = ownerWindow.Top + (ownerWindow.Height - Height) / 2;
            }
        }

        /// <summary>The files written by this run.</summary>
        public List<string> SavedFiles { get { return m_savedFiles; } }

        private void ProgressStatusDialogSaveImage_Load(object sender, EventArgs e)
        {
            m_mainProcess = MainProcess.getInstance();
            // Reset to the normal ID before the worker starts, so a run never begins in the
            // cancelled state.
            m_cancelValue = m_mainProcess.iApp2DllNormalID;
            Task.Factory.StartNew(() => saveThread());
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only raises the flag: the loop sees it before the next item, and the engine sees it
            // through the progress callback's return value.
            m_cancelValue = m_mainProcess.iApp2DllCancelID;
        }

        private bool isCancel { get { return m_cancelValue == m_mainProcess.iApp2DllCancelID; } }

        /// <summary>Saves the items one after the other, then closes the dialog.</summary>
        private void saveThread()
        {
            try
            {
                // Cancel ends the loop before the next item starts, and the items already written
                // stay in m_savedFiles.
                for (int index = 0; index < m_itemList.Count && !isCancel; index++)
                {
                    CtmListViewItem item = m_itemList[index];
                    // A missing source file is skipped without updating the page label or the
                    // progress bar.
                    if (!File.Exists(item.FileName))
                    {
                        continue;
                    }
                    string outFile = getOutFileName(item);
                    // Invoke is synchronous, so the labels show this file before any overwrite
                    // question appears.
                    Invoke(new Action(() => setPage(index, item, outFile)));

                    // Skips the item on No, and also on Cancel, which has additionally set the
                    // flag that ends the loop.
                    if (File.Exists(outFile) && !askOverWrite(outFile))
                    {
                        continue;
                    }
                    if (saveItem(item, outFile) == 0)
                    {
                        m_savedFiles.Add(outFile);
                    }
                    // The bar is filled after every attempted save, whether or not it succeeded.
                    Invoke(new Action(() => setProgress(100)));
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole run, but the dialog still closes below with the
                // files saved so far.
                LanveNorUtility.Log("save image failed: " + ex.Message, false);
            }
            // BeginInvoke is used because this runs on the worker thread and only needs to queue
            // the close.
            BeginInvoke(new Action(() =>
            {
                DialogResult = (m_savedFiles.Count > 0) ? DialogResult.OK : DialogResult.Cancel;
                Close();
            }));
        }

        /// <summary>保存ファイル名：保存先フォルダ＋（指定名または画像のファイル名）＋拡張子</summary>
        private string getOutFileName(CtmListViewItem item)
        {
            if (m_fileName == null)
            {
                // With no given name, each item's own file name decides the output path. The
                // separator is appended because MakeSaveFileName receives the folder as a prefix.
                return BusinessLogic.MakeSaveFileName(m_outPath + Path.DirectorySeparatorChar, item.FileName, m_extension);
            }
            // With a given name, every item maps to the same path, so for later items the
            // overwrite question or the all choice decides.
            return Path.Combine(m_outPath, m_fileName + m_extension);
        }

        /// <summary>
        /// Asks whether an existing file is overwritten: Yes this one, No skips it, the all button
        /// overwrites this and every later one, Cancel stops the run. With the warning switched
        /// off in the preferences, files are overwritten without asking.
        /// </summary>
        private bool askOverWrite(string outFile)
        {
            if (m_bOverWriteAll || PreferenceManager.getSPhotoproXMLFileStringValue(kOverWrite) == "0")
            {
                return true;
            }
            // Starts as Cancel, so any answer other than Yes, OK or No falls to the default case
            // and stops the run.
            DialogResult result = DialogResult.Cancel;
            bool noMoreWarning = false;
            // The question is shown modally on the UI thread, and its result and checkbox are read
            // before the box is disposed.
            Invoke(new Action(() =>
            {
                using (MessageBoxDialogWarningMultiple notice = new MessageBoxDialogWarningMultiple("E_STR_MSGDLG_OVERWRITE_MSG1", outFile))
                {
                    result = notice.ShowDialog(this);
                    noMoreWarning = notice.ctmCheckBoxNoDisplayWarning.Checked;
                }
            }));
            // The preference is switched off even when the answer is No or Cancel, so later
            // questions are skipped too.
            if (noMoreWarning)
            {
                PreferenceManager.setSPhotoproXMLFileValue(kOverWrite, "0", true);
            }
            switch (result)
            {
                case DialogResult.Yes:
                    return true;
                // The all button closes the question with OK.
                case DialogResult.OK:
                    m_bOverWriteAll = true;
                    return true;
                case DialogResult.No:
                    return false;
                default:
                    m_cancelValue = m_mainProcess.iApp2DllCancelID;
                    return false;
            }
        }

        /// <summary>
        /// One item: the given image is written as it is (a rotated preview), otherwise the item is
        /// developed by the engine and the developed image written.
        /// </summary>
        /// <returns>saveImageFile's result (0: written)</returns>
        private int saveItem(CtmListViewItem item, string outFile)
        {
            ImageFileInfo fileInfo = item.imageFileInfoItem.imageFileInfo;
            Ifd ifd = new Ifd();
            // Each item gets its own Ifd filled from the dialog's entries.
            ifd.copyEntry(m_ifdBase);

            // Parameters are built before the direct-image branch, because saveImageFile needs
            // them there too.
            ClassAdjustmentParameters param = createParameters(item, fileInfo);
            if (m_image != null && m_eSaveEvent == E_RPProgressStatusDialogSave.E_RP_PROGRESS_STATUS_DIALOG_SAVE_OTHER)
            {
                // A fresh Bitmap copy of m_image is handed over for each item, and the engine is
                // not asked to develop.
                return m_mainProcess.saveImageFile(fileInfo, outFile, new Bitmap(m_image), ifd, param, true);
            }

            // A save develops the whole picture: the save designation for the chosen bit depth, the
            // colour space of the dialog, and for the same output size no size of its own (005 then
            // takes the input image's size).
            param.uiDevelopingDesignation = BusinessLogic.GetDevelopingDesignation(m_filterMode, ifd);
            param.eColorSpace = BusinessLogic.GetColorSpace(ifd);
            int scalingRate = 0;
            ifd.getTagValue(EmTagID.TAG_PRM_SCALING_RATE, ref scalingRate);
            // Example: scaling rate 0 leaves width and height at 0, while DOUBLE on a 3000x2000
            // trim asks for 6000x4000.
            if (scalingRate == 0)
            {
                param.usWidth = 0;
                param.usHeight = 0;
            }
            else
            {
                setSaveSize((EmImageScalingRate)scalingRate, fileInfo, param);
            }

            Bitmap developed = null;
            int status = -1;
            ManualResetEvent done = new ManualResetEvent(false);
            // Runs when the engine finishes. It copies the output bitmap, then releases the worker
            // waiting on done.
            funcImageEditEndPtr end = (cpInputImage, cpLensInfo, bmOutputImage, rcInputImagePixel, cpCamFile, returnStatus, funcParam) =>
            {
                status = returnStatus;
                if (returnStatus == 0 && bmOutputImage != null)
                {
                    developed = new Bitmap(bmOutputImage);
                }
                done.Set();
            };
            // Forwards only values from 0 to 100, asynchronously so the engine is not blocked. The
            // returned value lets the engine stop on cancel.
            funcPtrPercentage progress = (iPercentage, objData) =>
            {
                if (0 <= iPercentage && iPercentage <= 100)
                {
                    BeginInvoke(new Action(() => setProgress(iPercentage)));
                }
                return m_cancelValue;
            };
            // If the develop cannot be started, the method returns without waiting on done.
            if (m_mainProcess.getEditImage(E_RPEventID.E_RP_EVENT_SAVE, param, fileInfo, progress, IntPtr.Zero, end,
                                           IntPtr.Zero, IntPtr.Zero, new stRECT(), this) != 0)
            {
                return -1;
            }
            // Blocks the worker thread, without a timeout, until the end callback has run.
            done.WaitOne();
            // A 16-bit develop hands no Bitmap on: 005 dumped it to its temp file, which saveImageFile reads.
            if (status != 0)
            {
                return -1;
            }

            // The settings are written back into the X3F when asked for (and the file is not locked).
            bool bWriteX3f = m_x3fChecked && !item.Lock &&
                             (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVi);
            if (bWriteX3f)
            {
                // The section is recorded before the parameters are saved.
                m_mainProcess.setSppaLastSection(fileInfo, m_eSection, param.eProcessMode);
                m_mainProcess.saveX3FAdjustmentParametersMain(fileInfo, param);
            }
            int ret = m_mainProcess.saveImageFile(fileInfo, outFile, developed, ifd, param, !bWriteX3f);
            // developed stays null when the engine handed no bitmap on, hence the null-conditional
            // dispose.
            developed?.Dispose();
            return ret;
        }

        /// <summary>
        /// The review window's parameters when given (a copy), otherwise the first parameters of
        /// the file for the chosen setting (for a custom setting the colour or monochrome name).
        /// </summary>
        private ClassAdjustmentParameters createParameters(CtmListViewItem item, ImageFileInfo fileInfo)
        {
            if (m_clAdjustParam != null)
            {
                // Cloned, because saveItem overwrites the designation, colour space and size,
                // which would otherwise change the shared review parameters for every later item.
                return (ClassAdjustmentParameters)m_clAdjustParam.clone();
            }
            ClassAdjustmentParameters param = new ClassAdjustmentParameters();
            // A null custom name is passed on as an empty string.
            string customName = item.Mono ? m_customMonoName : m_customColorName;
            AdjustmentParametersIF paramIf = new AdjustmentParametersIF(fileInfo);
            paramIf.setBrirerelSection(m_eSection);
            m_mainProcess.getAdjustmentParametersFirstGeneration(m_filterMode, 0, customName ?? "", paramIf, ref param);
            // The interface is disposed as soon as the first parameters have been read.
            paramIf.Dispose();
            param.eProcessMode = item.Mono ? EProcessMode.E_PROCESS_MODE_MONO : EProcessMode.E_PROCESS_MODE_COLOR;
            return param;
        }

        /// <summary>
        /// 出力画像サイズ：トリミング範囲（無ければ画像全体）に保存設定の倍率（2倍、1/2、約16MP）を掛ける
        /// </summary>
        private static void setSaveSize(EmImageScalingRate scalingRate, ImageFileInfo fileInfo, ClassAdjustmentParameters param)
        {
            Size size = FileIOUtility.GetImageSize(fileInfo);
            // The trimming is used only when both spans are positive: left 1000, right 4000, top
            // 500, bottom 2500 gives 3000x2000. Otherwise the whole image size applies.
            if (param.usTrimmingRight > param.usTrimmingLeft && param.usTrimmingBottom > param.usTrimmingTop)
            {
                size = new Size(param.usTrimmingRight - param.usTrimmingLeft, param.usTrimmingBottom - param.usTrimmingTop);
            }
            // Any rate other than the three listed keeps scale 1.0.
            double scale = 1.0;
            switch (scalingRate)
            {
                case EmImageScalingRate.DOUBLE:
                    scale = 2.0;
                    break;
                case EmImageScalingRate.HALF:
                    scale = 0.5;
                    break;
                case EmImageScalingRate.MP39:
                    // Example: a width of 6000 times sqrt(16/39), about 0.6405, rounds to 3843.
                    scale = Math.Sqrt(16.0 / 39.0);
                    break;
            }
            // Max keeps each side at least 1, e.g. HALF of a 1-pixel trim span rounds to 0 and
            // becomes 1.
            param.usWidth = (ushort)Math.Max(1, Math.Round(size.Width * scale));
            param.usHeight = (ushort)Math.Max(1, Math.Round(size.Height * scale));
        }

        private void setPage(int index, CtmListViewItem item, string outFile)
        {
            // Index 2 of 10 items reads "3 of 10".
            lblPage.Text = String.Format("{0} of {1}", index + 1, m_itemList.Count);
            lblFileName.Text = Path.GetFileName(outFile);
            // The bar restarts at 0 for each item before engine progress arrives.
            pgbProgressBar.Value = 0;
            Refresh();
        }

        private void setProgress(int iPercentage)
        {
            // Clamps into the bar's range, so an out-of-range value cannot make setting Value
            // throw.
            pgbProgressBar.Value = Math.Max(pgbProgressBar.Minimum, Math.Min(pgbProgressBar.Maximum, iPercentage));
        }

        private void InitializeComponent()
        {
            this.lblFileName = new CtmShadowLabel();
            this.lblPage = new CtmShadowLabel();
            this.pictThumb = new PictureBox();
            this.btnCancel = new CtmCmnButton();
            this.SuspendLayout();
            // 
            // pictThumb
            // 
            this.pictThumb.Location = new Point(10, 10);
            this.pictThumb.Size = new Size(60, 60);
            this.pictThumb.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // lblPage / lblFileName
            // 
            this.lblPage.BackColor = Color.Transparent;
            this.lblPage.Location = new Point(80, 10);
            this.lblPage.Size = new Size(200, 15);
            this.lblPage.TextColor = Color.White;
            this.lblPage.TextFont = new Font("Verdana", 7F);
            this.lblFileName.BackColor = Color.Transparent;
            this.lblFileName.Location = new Point(80, 28);
            this.lblFileName.Size = new Size(200, 15);
            this.lblFileName.TextColor = Color.White;
            this.lblFileName.TextFont = new Font("Verdana", 7F);
            // 
            // pgbProgressBar
            // 
            this.pgbProgressBar.Location = new Point(80, 50);
            this.pgbProgressBar.Size = new Size(200, 11);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.clickImage = global::LanveNor.Properties.Resources.Universal_Btn_click;
            this.btnCancel.stayImage = global::LanveNor.Properties.Resources.Universal_Btn_stay;
            this.btnCancel.rolloverImage = global::LanveNor.Properties.Resources.Universal_Btn_rollover;
            this.btnCancel.nonactive = global::LanveNor.Properties.Resources.Universal_Btn_stay;
            this.btnCancel.ePicerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Location = new Point(96, 72);
            this.btnCancel.Size = new Size(100, 24);
            this.btnCancel.Text = "E_STR_PROGDLG_CANCEL";
            this.btnCancel.Universal = true;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // ProgressStatusDialogSaveImage
            // 
            this.ClientSize = new Size(292, 104);
            this.Controls.Add(this.pictThumb);
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.btnCancel);
            this.Name = "ProgressStatusDialogSaveImage";
            this.Load += new EventHandler(this.ProgressStatusDialogSaveImage_Load);
            this.ResumeLayout(false);
        }
    }
}
