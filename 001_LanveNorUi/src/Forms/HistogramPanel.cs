/*
 * Shows a colour histogram of a guide's source image and lets the user set shadow and highlight
 * warning levels, the display colour and the warning toggle. Assigning clGuideParam drives
 * everything: it stores the parameters, syncs the controls through updateSettingInfo, counts
 * per-channel pixel values of the original image in rgbCount and redraws through viewHistogram.
 * The level, colour and warning setters write straight into the shared GuideParamBase, so
 * clGuideParam must be assigned before any of those setters or control handlers run. viewHistogram
 * redraws only once both the owning form and the original image are known, and then asks the
 * owning ReviewWindow to refresh its warning image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.Guide;
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace LanveNor.Ui.Forms
{
    public partial class HistogramPanel : CtmPalettePanel
    {
        /// <summary>
        /// Owning form; while it is null viewHistogram returns without drawing, which is how
        /// viewStop detaches the panel.
        /// </summary>
        private System.Windows.Forms.Form m_orgForm;

        public System.Windows.Forms.Form orgForm
        {
            set
            {
                m_orgForm = value;
            }
        }
        private System.Drawing.Image m_orgImage;

        public System.Drawing.Image orgImage
        {
            get { return m_orgImage; }
            set { m_orgImage = value; }
        }
        private System.Drawing.Image m_resImage;

        public System.Drawing.Image resImage
        {
            set
            {
                m_resImage = value;
            }
        }
        /// <summary>
        /// Shadow level; the setter mirrors the value into m_clGuideParam.iBlueLevel, so
        /// m_clGuideParam must not be null when it is set.
        /// </summary>
        private int m_blueLevel;

        public int blueLevel
        {
            set
            {
                m_blueLevel = value;
                m_clGuideParam.iBlueLevel = m_blueLevel;
            }
        }

        /// <summary>
        /// Highlight level, starting at 255 to match the red stepper's initial value set in the
        /// constructor; the setter also writes m_clGuideParam.iRedLevel.
        /// </summary>
        private int m_redLevel = 255;

        public int redLevel
        {
            set
            {
                m_redLevel = value;
                m_clGuideParam.iRedLevel = m_redLevel;
            }
        }
        /// <summary>
        /// Index into the combo box items in the order added by HistogramPanel_Load: all,
        /// intensity, red, green, blue.
        /// </summary>
        private int m_viewColor;
        /// <summary>
        /// 表示色
        /// </summary>
        public int viewColor
        {
            set
            {
                m_viewColor = value;
                m_clGuideParam.iViewColor = m_viewColor;
            }
        }
        private bool m_warning;
        /// <summary>
        /// 警告ON/OFF
        /// </summary>
        public bool warning
        {
            set
            {
                m_warning = value;
                m_clGuideParam.bWarning = m_warning;
            }
        }

        private LanveNor.Ui.Guide.GuideParamBase m_clGuideParam;

        /// <summary>
        /// Takes bWarning from the incoming parameters before storing them, then syncs controls and
        /// recounts the histogram in setGuideParam.
        /// </summary>
        public LanveNor.Ui.Guide.GuideParamBase clGuideParam
        {
            set
            {
                m_warning = value.bWarning;
                m_clGuideParam = value;
                this.setGuideParam();
            }
        }
        /// <summary>
        /// Rows of colorCount; COUNT is the number of rows, not a channel.
        /// </summary>
        private enum channel
        {
            RED,
            GREEN,
            BLUE,
            INTENSITY,
            GRAYSCALE,
            COUNT

        }

        /// <summary>
        /// Five 256-bin pixel-value counters, one row per channel, allocated in the constructor and
        /// refilled by rgbCount.
        /// </summary>
        private int[][] colorCount = new int[(int)channel.COUNT][];
        /// <summary>
        /// Largest bin over the intensity, red, green and blue rows from the last successful
        /// rgbCount, passed to viewHist as the common peak.
        /// </summary>
        int maxCount;

        public HistogramPanel()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, so the designer's SelectedIndex of -1 does not
            // reach the handler.
            ctmComboBoxViewColor.SelectedIndexChanged += new System.EventHandler(this.ctmComboBoxViewColor_SelectedIndexChanged);

            // Replaces the designer's 1..100 range with the full 0..255 byte range; shadow starts
            // at 0 and highlight at 255.
            ctmTextStepperBlue.DisplayType = CtmTextStepper.TYPES.PLANE;
            ctmTextStepperBlue.MinValue = 0;
            ctmTextStepperBlue.MaxValue = 255;
            ctmTextStepperBlue.IntValue = 0;
            ctmTextStepperBlue.lblWidth = 34;

            ctmTextStepperRed.DisplayType = CtmTextStepper.TYPES.PLANE;
            ctmTextStepperRed.MinValue = 0;
            ctmTextStepperRed.MaxValue = 255;
            ctmTextStepperRed.IntValue = 255;
            ctmTextStepperRed.lblWidth = 34;

            ctmCheckBoxWarning.Checked = false;

            for (int i = 0; i < (int)channel.COUNT; i++)
            {
                colorCount[i] = new int[256];
            }
            this.BtnPaletteOpen.TabShiftKeyDownEvent += this.BtnPaletteOpen_TabKeyDownEvent;
            // Runs with the field defaults (levels 0 and 255, view colour 0, warning off), since
            // no guide parameters exist yet.
            HistogramPanel_Load();
        }

        /// <summary>
        /// Tabキー押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPaletteOpen_TabKeyDownEvent(object sender, EventArgs e)
        {
            // Only a plain Shift (no other modifier) sends focus back to the guide's last control,
            // wrapping reverse tab order around the panel.
            if (System.Windows.Forms.Control.ModifierKeys == Keys.Shift)
            {
                PaletteParam.Guide.TailControl.Focus();
                this.BtnPaletteOpen.TabKeyFlag = true;
            }
        }

        /// <summary>
        /// HistogramPanel_Load
        /// 表示文字列と初期値を設定する
        /// </summary>
        private void HistogramPanel_Load()
        {
            //シャドー
            string str = StringTextUtility.GetStringText("E_STR_ADJ_HIST_WARN_SHADOW");
            // Each label key is first resolved to text, then looked up for font and colour; a null
            // result leaves the control's designer appearance.
            LanveNor.Manager.PreferenceManager.StringTxtData stringTxtData = LanveNor.Manager.PreferenceManager.PreferenceManager.getStringTxtData(str);

            if (stringTxtData != null)
            {
                ctmTextStepperBlue.TextName = stringTxtData.StringFont;
                ctmTextStepperBlue.ForeColorBase = stringTxtData.StringColor;
                ctmTextStepperBlue.ctmEnabled = true;
            }
            ctmTextStepperBlue.IntValue = this.m_blueLevel;

            //ハイライト
            str = StringTextUtility.GetStringText("E_STR_ADJ_HIST_WARN_HILIGHT");
            stringTxtData = LanveNor.Manager.PreferenceManager.PreferenceManager.getStringTxtData(str);

            if (stringTxtData != null)
            {
                ctmTextStepperRed.TextName = stringTxtData.StringFont;
                ctmTextStepperRed.ForeColorBase = stringTxtData.StringColor;
                ctmTextStepperRed.ctmEnabled = true;
            }
            ctmTextStepperRed.IntValue = this.m_redLevel;
            //表示色
            string[] lblText = { "E_STR_ADJ_HIST_CMB_ALL",
                                    "E_STR_ADJ_HIST_CMB_INTENSITY",
                                    "E_STR_ADJ_HIST_CMB_RED",
                                    "E_STR_ADJ_HIST_CMB_GREEN",
                                    "E_STR_ADJ_HIST_CMB_BLUE"
                                    };
            // An item is added even when its text is missing so that indices keep matching
            // iViewColor; font and colour are overwritten per item, so the last entry with data
            // wins.
            foreach (string lblString in lblText)
            {
                string LBL = StringTextUtility.GetStringText(lblString);

                stringTxtData = LanveNor.Manager.PreferenceManager.PreferenceManager.getStringTxtData(LBL);
                if (stringTxtData != null && !string.IsNullOrEmpty(stringTxtData.Text))
                {
                    ctmComboBoxViewColor.Items.Add(stringTxtData.Text);
                    ctmComboBoxViewColor.Font = stringTxtData.StringFont;
                    ctmComboBoxViewColor.ForeColor = stringTxtData.StringColor;
                }
                else
                {
                    ctmComboBoxViewColor.Items.Add("");
                    if (stringTxtData != null)
                    {
                        ctmComboBoxViewColor.Font = stringTxtData.StringFont;
                        ctmComboBoxViewColor.ForeColor = stringTxtData.StringColor;
                    }
                }
            }
            ctmComboBoxViewColor.SelectedIndex = this.m_viewColor;

            //注警告
            {
                string warningLBL = StringTextUtility.GetStringText("E_STR_ADJ_HIST_WARNING");

                stringTxtData = LanveNor.Manager.PreferenceManager.PreferenceManager.getStringTxtData(warningLBL);

                if (stringTxtData != null && !string.IsNullOrEmpty(stringTxtData.Text))
                {
                    ctmCheckBoxWarning.Text = stringTxtData.Text;
                    ctmCheckBoxWarning.Font = stringTxtData.StringFont;
                    ctmCheckBoxWarning.ForeColor = stringTxtData.StringColor;
                }
                else
                {
                    ctmCheckBoxWarning.Text = "";
                    if (stringTxtData != null)
                    {
                        ctmCheckBoxWarning.Font = stringTxtData.StringFont;
                        ctmCheckBoxWarning.ForeColor = stringTxtData.StringColor;
                    }
                }
                ctmCheckBoxWarning.Checked = this.m_warning;
            }
        }

        /// <summary>
        /// ガイドから値をセットする
        /// </summary>
        private void setGuideParam()
        {
            // Form is taken from the parameters each time, so a form cleared by viewStop is
            // restored by a new assignment.
            this.orgForm = m_clGuideParam.clForm;

            updateSettingInfo(m_clGuideParam);

            // Without an original image the controls are still synced but counts, stored images
            // and the drawn histogram keep their previous contents.
            if (m_clGuideParam.orgImage != null)
            {
                this.m_orgImage = m_clGuideParam.orgImage;
                this.clearCount();
                this.rgbCount(orgImage);
                ctmHistgram.SetData(this.orgImage);

                this.m_resImage = m_clGuideParam.resImage;

                this.viewHistogram();
            }
        }


        /// <summary>
        /// ガイドから値をセットする
        /// </summary>
        /// <param name="param"></param>
        public void updateSettingInfo(GuideParamBase param)
        {

            ctmTextStepperBlue.IntValue = param.iBlueLevel;
            // The bounds keep shadow strictly below highlight: with iBlueLevel 10 and iRedLevel
            // 245, shadow may go up to 244 and highlight down to 11.
            ctmTextStepperBlue.MaxValue = param.iRedLevel - 1;
            ctmTextStepperRed.IntValue = param.iRedLevel;
            ctmTextStepperRed.MinValue = param.iBlueLevel + 1;
            ctmCheckBoxWarning.Checked = param.bWarning;
            ctmComboBoxViewColor.SelectedIndex = param.iViewColor;
            this.Invalidate();
        }

        /// <summary>
        /// Histgramとの接続を消す
        /// </summary>
        public void viewStop()
        {
            m_orgForm = null;
        }

        /// <summary>
        /// ヒストグラムを初期化する
        /// </summary>
        public void initHistgram()
        {
            // Clears both the local counters and the histogram control's own data.
            clearCount();
            ctmHistgram.initHist();

        }

        /// <summary>
        /// ヒストグラムカウントをクリアする
        /// </summary>
        private void clearCount()
        {
            LanveNorUtility.LogDebug("+++HistInfoCrearStart");
            for (int i = 0; i < (int)channel.COUNT; i++)
            {
                for (int j = 0; j < 256; j++)
                {
                    colorCount[i][j] = 0;
                }
            }
            LanveNorUtility.LogDebug("+++HistInfoCrearEnd");
        }

        /// <summary>
        /// 各画素値の取得
        /// </summary>
        /// <param name="orgImage"></param>
        private void rgbCount(Image orgImage)
        {
            LanveNorUtility.LogDebug("+++HistInfoCountStart");

            LanveNorUtility.Log("Start");

            // ヒストグラム用配列 pciColorCounts の初期化
            System.Threading.Tasks.Parallel.For(0, 256, bin =>
            {
                ctmHistgram.HistCreater.pciColorCounts[bin] = new LanveNor.Common.FColorInt(0, 0, 0);
                ctmHistgram.HistCreater.piLumaCounts[bin] = 0;
            });

            int colorDim = 0;

            BitmapData bmpd;
            Bitmap bmp = (Bitmap)orgImage;
            // Only 24-bit and 32-bit formats are counted; any other format returns after the reset
            // above, leaving maxCount from the previous image.
            switch (((Bitmap)orgImage).PixelFormat)
            {
                case PixelFormat.Format24bppRgb:
                    bmpd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                    colorDim = 3;
                    break;
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Format32bppArgb:
                    // ARGB is locked as 32bppRgb so both 32-bit formats share the 4-byte pixel
                    // layout; alpha is not counted.
                    bmpd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
                    colorDim = 4;
                    break;
                default:
                    return;
            }
            IntPtr ptr = bmpd.Scan0;

            {
                int imgWidth = bmp.Width;
                int imgheight = bmp.Height;

                for (int y = 0; y < imgheight; y++)
                {

                    for (int x = 0; x < imgWidth; x++)
                    {
                        // Stride includes row padding, e.g. a 3-pixel-wide 24-bit row uses 9 bytes
                        // but its stride is 12, so rows are addressed through Stride rather than
                        // width times colorDim.
                        int ptr2 = x * colorDim + bmpd.Stride * y;

                        // GDI+ stores pixel bytes as blue, green, red, so byte 0 is blue and byte
                        // 2 is red.
                        byte valueRead1 = Marshal.ReadByte(ptr, ptr2);
                        byte valueRead2 = Marshal.ReadByte(ptr, ptr2 + 1);
                        byte valueRead3 = Marshal.ReadByte(ptr, ptr2 + 2);
                        colorCount[(int)channel.RED][valueRead3]++;
                        colorCount[(int)channel.GREEN][valueRead2]++;
                        colorCount[(int)channel.BLUE][valueRead1]++;
                        // The weights sum to 1.0, so the result stays within 0..255 and Math.Min
                        // only guards float rounding; e.g. R 200, G 100, B 40 gives 60 + 55 + 6 =
                        // 121.
                        float per = (valueRead3 * 0.3f) + (valueRead2 * 0.55f) + (valueRead1 * 0.15f);
                        int i = Math.Min(255, Convert.ToInt32(per));
                        colorCount[(int)channel.INTENSITY][i]++;

                        // ヒストグラム用配列の取得
                        ctmHistgram.HistCreater.pciColorCounts[valueRead3].R++;
                        ctmHistgram.HistCreater.pciColorCounts[valueRead2].G++;
                        ctmHistgram.HistCreater.pciColorCounts[valueRead1].B++;
                        // 輝度用配列の取得
                        {

                            FColorFloat pPixelValue = new FColorFloat((double)valueRead3, (double)valueRead2, (double)valueRead1);

                            // Luminance is rounded to the nearest bin by adding 0.5 before
                            // truncating.
                            int iY = (int)((pPixelValue.Luminance()) + .5);
                            ctmHistgram.HistCreater.piLumaCounts[iY]++;

                        }

                    }
                }
            }

            // Unlocking before returning is required; the early return for unsupported formats
            // happens before LockBits, so no lock is left open.
            bmp.UnlockBits(bmpd);
            bmpd = null;
            // The grayscale row is not included in the peak.
            maxCount = Max(new int[] { Max(colorCount[(int)channel.INTENSITY]), Max(colorCount[(int)channel.RED]), Max(colorCount[(int)channel.GREEN]), Max(colorCount[(int)channel.BLUE]) });
            LanveNorUtility.Log("End");
            LanveNorUtility.LogDebug("+++HistInfoCountEnd");
        }

        /// <summary>
        /// Starts from 0, so an empty array or one with no positive entries yields 0.
        /// </summary>
        private int Max(Int32[] intArray)
        {
            int m = 0;
            for (int i = 0; i < intArray.Length; i++)
            {
                if (m < intArray[i])
                {
                    m = intArray[i];
                }
            }
            return m;
        }
        /// <summary>
        /// シャドーStepper　クリック
        /// </summary>
        /// <param name="sender"></param>
        private void ctmTextStepperBlue_ClickBtnEvt(object sender)
        {
            // Stores the level in the guide parameters and raises the highlight minimum to one
            // above it, keeping the two levels apart.
            blueLevel = ctmTextStepperBlue.IntValue;
            ctmTextStepperRed.MinValue = (this.ctmTextStepperBlue.IntValue + 1);

            // Changing a level switches warnings on, and the handler is called directly so the
            // flag is stored and the view redrawn whether or not setting Checked raised the event.
            ctmCheckBoxWarning.Checked = true;

            ctmCheckBoxWarning_CheckedChanged(null, null);
        }

        /// <summary>
        /// ハイライトStepper　クリック
        /// </summary>
        /// <param name="sender"></param>
        private void ctmTextStepperRed_ClickBtnEvt(object sender)
        {
            // Mirror of the shadow handler: stores the highlight and lowers the shadow maximum to
            // one below it.
            redLevel = ctmTextStepperRed.IntValue;
            ctmTextStepperBlue.MaxValue = (this.ctmTextStepperRed.IntValue - 1);

            ctmCheckBoxWarning.Checked = true;

            ctmCheckBoxWarning_CheckedChanged(null, null);
        }

        /// <summary>
        /// 注警告状態の変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctmCheckBoxWarning_CheckedChanged(object sender, Control.CtmCheckBox.CheckBoxEventArgs e)
        {
            // Stores the flag in the guide parameters through the warning setter; the event
            // arguments are ignored, which allows the null call from the stepper handlers.
            warning = ctmCheckBoxWarning.Checked;
            this.viewHistogram();
        }

        /// <summary>
        /// 表示色の変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctmComboBoxViewColor_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Stores the index in the guide parameters before redrawing, so the warning view uses
            // the new colour.
            viewColor = ctmComboBoxViewColor.SelectedIndex;
            this.viewHistogram();
        }

        /// <summary>
        /// ヒストグラム表示
        /// </summary>
        private void viewHistogram()
        {
            // An image whose PixelFormat reads Undefined is treated as no longer usable, and both
            // the source and the result are replaced by the guide parameter's original image.
            if (m_orgImage != null && m_orgImage.PixelFormat == PixelFormat.Undefined)
            {
                LanveNorUtility.Log("m_orgImage is already disposed so replace m_clGuideParam.orgImage");
                m_orgImage = m_clGuideParam.orgImage;

                LanveNorUtility.Log("m_resImage is already stored so replace m_orgImage");
                m_resImage = m_orgImage;
            }

            //constructor後、最初の一回だけm_orgFormはnull
            if (m_orgForm == null || m_orgImage == null)
            {
                return;
            }

            // 先回画面からの呼び出しの場合はヒストグラム全体を見せた状態で警告のみ反映させる
            if (E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END == m_clGuideParam.clForm.eRevWindowSts
                || E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_ACK_RECV == m_clGuideParam.clForm.eRevWindowSts)
            {
                // The full histogram is drawn only when the review window reports END or ACK_RECV;
                // in every other state only the warning below is applied.
                ctmHistgram.viewHist(maxCount, colorCount, ctmComboBoxViewColor.SelectedIndex, ctmTextStepperBlue.IntValue, ctmTextStepperRed.IntValue);
            }
            viewWarning(m_orgImage, m_resImage, ctmTextStepperBlue.IntValue, ctmTextStepperRed.IntValue, ctmComboBoxViewColor.SelectedIndex);
            ((ReviewWindow)m_orgForm).changeHistWarningImage();

        }
        /// <summary>
        /// 注警告のビューアー
        /// </summary>
        /// <param name="orgImage"></param>
        /// <param name="resImage"></param>
        /// <param name="blue"></param>
        /// <param name="red"></param>
        /// <param name="warningColor"></param>
        private void viewWarning(Image orgImage, Image resImage, int blue, int red, int warningColor)
        {
            // A new FuncHistogram is created on each call and given the guide parameters, both
            // levels, the view colour index and the stored warning flag.
            LanveNor.Ui.Control.FuncHistogram tFI = new LanveNor.Ui.Control.FuncHistogram();
            tFI.viewWarning(m_clGuideParam, blue, red, warningColor, m_warning);
        }
    }
}
