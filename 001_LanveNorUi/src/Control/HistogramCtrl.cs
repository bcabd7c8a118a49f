/*
 * A MAUI content view on iOS that draws a histogram of the guide parameter's source image and lets
 * the user set shadow (blue) and highlight (red) warning levels from 0 to 255, pick a channel mode
 * and switch the warning overlay on or off. Setting GuideParam or orgCtlImage calls SetGuideParam.
 * Under the shared Utility.m_CritSecBaseImage lock, that method fills thumbCreater with the
 * image's counts, copies the stored settings into the controls and redraws. Each redraw renders a
 * PNG into the temp folder, points histgramGraphView at it, then calls changeHistWarningImage.
 * That method saves the settings, rebuilds the guide's resImage and raises HandlerImageUpdate.
 * Control handlers write changed values back into m_clGuideParam through the private write-only
 * properties before redrawing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Maui.Controls;
using System.Threading;
using CoreGraphics;
using UIKit;
using Foundation;
using SkiaSharp;

using LanveNor.Ui.Guide;
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.ImageProcessingManager;
using Common = LanveNor.Ui.Common;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
	public partial class HistogramCtrl : ContentView
    {
        //========================================
        // Field 
        //========================================
        bool _bAwakeFromNibCalled = false;

        /// <summary>
        /// Current guide settings; every private setter below silently drops its value while this
        /// is null.
        /// </summary>
        GuideParamBase m_clGuideParam = null;
        /// <summary>
        /// Native drop-down built in code rather than markup; AwakeFromNib adds it to the platform
        /// view and InitializeDropDownListColor fills its items.
        /// </summary>
        private CtmDropDownlist dropDownListColor = new CtmDropDownlist();
        /// <summary>
        /// Set the first time InitializeDropDownListColor runs, so the item list is built only
        /// once, even when no image is loaded yet.
        /// </summary>
        private Boolean bSetDropDownListColor = false;

        #region FuncHistogram
        /// <summary>
        /// Supplies the blank placeholder histogram, the per-channel counts and the warning overlay
        /// image.
        /// </summary>
        private FuncHistogram funcHistogram = new FuncHistogram();
        #endregion

        #region HistgramImage
        /// <summary>
        /// Receives counts from rgbCount and the source image from SetData, then renders the
        /// histogram graph in viewHistogram.
        /// </summary>
        private HistgramImage thumbCreater = new LanveNor.Ui.Guide.HistgramImage();
        #endregion

        #region eventHandler HandlerImageUdate
        /// <summary>
        /// Raised with null sender and args after the warning image is refreshed; it is also the
        /// gate for whether that refresh happens at all.
        /// </summary>
        public event EventHandler HandlerImageUpdate;
        #endregion

        //========================================
        // set Property
        //========================================
        #region set orgCtlImage
        public SKImage orgCtlImage // UI用画像
        {
            // Has no effect until a GuideParam has been assigned; after that, a new image triggers
            // a full refresh.
            set
            {
                // Only reached when a guide exists, so the image is stored on that guide rather
                // than on this control.
                if (m_clGuideParam != null) 
                {
                    m_clGuideParam.orgImage = value;
                    SetGuideParam();
                }
            }
        }
        #endregion

        #region set GuideParam
        public GuideParamBase GuideParam
        {
            set
            {
                m_clGuideParam = value;
                // A guide with an image gets a full refresh; one without only gets the blank
                // placeholder graph.
                if (m_clGuideParam.orgImage != null) 
                {
                    SetGuideParam();
                }
                else
                {
                    initImageView();
                }
            }
        }
        #endregion

        #region set iBlueLevel
        /// <summary>
        /// The level and mode setters forward control values into the guide, so handlers need no
        /// null check of their own.
        /// </summary>
        private int iBlueLevel
        {
            set
            {
                if (m_clGuideParam != null) 
                {
                    m_clGuideParam.iBlueLevel = value;
                }
            }
        }
        #endregion
        #region set iRedLevel
        private int iRedLevel
        {
            set
            {
                if (m_clGuideParam != null) 
                {
                    m_clGuideParam.iRedLevel = value;
                }
            }
        }
        #endregion
        #region set bWarning
        private bool bWarning
        {
            set
            {
                if (m_clGuideParam != null) 
                {
                    m_clGuideParam.bWarning = value;
                }
            }
        }
        #endregion
        #region set eHistgramMode
        private Common.HistCmbIdxEnum eHistgramMode
        {
            set
            {
                if (m_clGuideParam != null) 
                {
                    m_clGuideParam.eHistgramMode = value;
                }
            }
        }
        #endregion

        //========================================
        // Constructor
        //========================================
        #region Constructor
        public HistogramCtrl()
        {
            InitializeComponent();

            // Check-box, drop-down and stepper events are unhooked again in Dispose.
            ckBoxWarning.Activated += HandleLWarningChanged;

            dropDownListColor.SelectionChanged += HandleListColorChanged;

            if (textStepperBlue != null)
            {
                // Shadow starts at 0 and highlight at 255, so by default no tone is flagged.
                textStepperBlue.MaxValue = 255;
                textStepperBlue.MinValue = 0;
                textStepperBlue.IntValue = 0;
                textStepperBlue.DisplayType = CtmTextStepper.TYPES.PLANE;
                textStepperBlue.StepperValueChanged += HandleStepBlueValueChanged;
            }

            if (textStepperRed != null)
            {
                textStepperRed.MaxValue = 255;
                textStepperRed.MinValue = 0;
                textStepperRed.IntValue = 255;
                textStepperRed.DisplayType = CtmTextStepper.TYPES.PLANE;
                textStepperRed.StepperValueChanged += HandleStepRedValueChanged;
            }

            // Font and colour come from preference text data looked up by string id; when the
            // lookup returns null the stepper keeps its default look.
            StringTxtData stringTxtView1 = LanveNor.Manager.PreferenceManager.PreferenceManager.getStringTxtData(LanveNor.Common.StringTextUtility.GetStringText("E_STR_ADJ_HIST_WARN_SHADOW"));
            if (stringTxtView1 != null)
            {
                textStepperBlue.TextFont = stringTxtView1.StringFont;
                textStepperBlue.TextColor = stringTxtView1.StringColor;
            }
            StringTxtData stringTxtView2 = LanveNor.Manager.PreferenceManager.PreferenceManager.getStringTxtData(LanveNor.Common.StringTextUtility.GetStringText("E_STR_ADJ_HIST_WARN_HILIGHT"));
            if (stringTxtView2 != null)
            {
                textStepperRed.TextFont = stringTxtView2.StringFont;
                textStepperRed.TextColor = stringTxtView2.StringColor;
            }

            // Holding the button down keeps stepping the value, and each step redraws through the
            // value-changed handler.
            textStepperBlue.MouseDownContinuously = true;
            textStepperRed.MouseDownContinuously = true;
            ckBoxWarning.State = false;
            // Inputs stay disabled until SetGuideParam finds an image with a positive size.
            textStepperBlue.Enabled = false;
            textStepperRed.Enabled = false;
            dropDownListColor.Enabled = false;
        }
        #endregion

        //========================================
        // OnHandlerChanged
        //========================================
        public void OnHandlerChanged(object sender, EventArgs evt)
        {
            // Shows the blank graph first, then runs the one-time native setup, which may replace
            // it with a real histogram.
            initImageView();
            AwakeFromNib();
        }

        //========================================
        // Initializa DropDownlistColor
        //========================================
        public void InitializeDropDownListColor() 
        {
            bSetDropDownListColor = true;
            // Item order matters: SelectedIndex is cast straight to HistCmbIdxEnum in
            // HandleListColorChanged and passed as-is to the renderers, so positions must match
            // the enum.
            string[] stringIdx = {
                    "E_STR_ADJ_HIST_CMB_ALL", "E_STR_ADJ_HIST_CMB_INTENSITY",
                    "E_STR_ADJ_HIST_CMB_RED", "E_STR_ADJ_HIST_CMB_GREEN", 
                    "E_STR_ADJ_HIST_CMB_BLUE" };

            // Position and size are hard-coded in points inside the native content view.
            dropDownListColor.Frame = new CGRect(9, 118, 221, 26);
            dropDownListColor.UpdateSize(); // xibのままでは高さを修正できない為、変更する

            var NameItemList = new List<string>();

            foreach (string id in stringIdx)
            {
                StringTxtData stringTxtView = LanveNor.Manager.PreferenceManager.PreferenceManager.getStringTxtData(LanveNor.Common.StringTextUtility.GetStringText(id));
                // A missing or empty text still adds an empty item so indexes stay aligned; the
                // drop-down font ends up as the font of the last entry found.
                if (stringTxtView != null && !string.IsNullOrEmpty(stringTxtView.Text))
                {
                    NameItemList.Add(stringTxtView.Text);
                    dropDownListColor.Font = NSUtility.ToNSFont(stringTxtView.StringFont);
                }
                else
                {
                    NameItemList.Add("");
                }
            }

            DropDownDataSource dataSource = new NameListDataSource(NameItemList);

            dropDownListColor.DataSource = dataSource;
        }

        //========================================
        // AwakeFromNib
        //========================================
        public void AwakeFromNib()
        {
            if (_bAwakeFromNibCalled)
            {
                return;
            }
            // Applies resource text to the native subviews of the content and the check box before
            // the drop-down is added as a native subview.
            NSUtility.SetupResourceTxt(((UIView)Content.Handler.PlatformView).Subviews);
            NSUtility.SetupResourceTxt(((UIView)ckBoxWarning.AbsLayout.Handler.PlatformView).Subviews);
            ((UIView)Content.Handler.PlatformView).AddSubview(dropDownListColor);

            // UI設定
            SetGuideParam();
        }

        //========================================
        // GetTmpFilePath
        //========================================
        private String GetTmpFilePath(string filename)
        {
            // Only the root folder and process name go through Path.Combine; the remaining parts
            // are joined by plain concatenation, so separators inside the constants decide the
            // final shape.
            return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile) 
                                              + Const.LIBRALY_DIRECTORY
                                              + Const.APP_SUPPORT_DIRECTORY,
                                              LanveNorUtility.ExeProcessname.sExeProcessName)
                                              + Const.TMP_DIRECTORY + "/" + filename;
        }

        //========================================
        // initImageView
        //========================================
        private void initImageView()
        {
            // Request sizes are truncated to whole pixels, for example 220.7 by 120.4 becomes 220
            // by 120.
            var size = new SKSizeI((int)histgramGraphView.WidthRequest, (int)histgramGraphView.HeightRequest);
            var skImage = funcHistogram.initHistgram(size);
            LanveNorUtility.Log("+++ before call ToNSImage in HistolCtrler initImageView()");
            UIImage nsImage = NSUtility.ToNSImageForHisto(skImage);
            LanveNorUtility.Log("--- before call ToNSImage in HistoCtrler initImageView()");
            if (nsImage != null)
            {
                // A fixed name means every call overwrites the same file; Source is then pointed
                // at the temp path built from that name.
                string fileName = "initImageView.png";
                // Image保存
                nsImage.SaveAsPNG(fileName);
                // Image の設定
                string strFilePath = GetTmpFilePath(fileName);
                histgramGraphView.Source = strFilePath;
                nsImage.Dispose();
                nsImage = null;
            }


        }

        //========================================
        // Dispose
        //========================================
        protected void Dispose(bool disposing)
        {
            // Unhooks every handler attached in the constructor and clears event subscribers, so
            // this control stops holding references to listeners.
            if (textStepperBlue != null)
            {
                textStepperBlue.StepperValueChanged -= HandleStepBlueValueChanged;
                textStepperBlue = null;
            }
            if (textStepperRed != null)
            {
                textStepperRed.StepperValueChanged -= HandleStepRedValueChanged;
                textStepperRed = null;
            }
            ckBoxWarning.Activated -= HandleLWarningChanged;
            dropDownListColor.SelectionChanged -= HandleListColorChanged;

            HandlerImageUpdate = null;
        }
        #region viewStop
        public void viewStop()
        {
        }
        #endregion

        //========================================
        // HandleStepBlueValueChanged
        //========================================
        private void HandleStepBlueValueChanged(object sender, EventArgs e)
        {
            // Moving the shadow level also turns warnings on and raises the highlight minimum,
            // e.g. shadow 30 makes 31 the lowest highlight, keeping the shadow below the
            // highlight.
            if (sender == textStepperBlue)
            {
                ckBoxWarning.State = true;
                bWarning = true;
                textStepperRed.MinValue = (textStepperBlue.IntValue + 1);
                iBlueLevel = textStepperBlue.IntValue;
                viewHistogram();
            }
        }
        //========================================
        // HandleStepRedValueChanged
        //========================================
        private void HandleStepRedValueChanged(object sender, EventArgs e)
        {
            if (sender == textStepperRed)
            {
                ckBoxWarning.State = true;
                bWarning = true;
                // Mirror of the blue rule: highlight 200 caps the shadow at 199.
                textStepperBlue.MaxValue = (textStepperRed.IntValue - 1);
                iRedLevel = textStepperRed.IntValue;
                viewHistogram();
            }
        }
        //========================================
        // HandleListColorChanged
        //========================================
        private void HandleListColorChanged(object sender, EventArgs e)
        {
            if (sender == dropDownListColor)
            {
                // The selected index is stored as the guide's mode, and the graph is redrawn for
                // that channel.
                eHistgramMode = (Common.HistCmbIdxEnum)dropDownListColor.SelectedIndex;
                viewHistogram();
            }
        }
        //========================================
        // HandleLWarningChanged
        //========================================
        private void HandleLWarningChanged(object sender, EventArgs e)
        {
            if (sender == ckBoxWarning)
            {
                CtmCheckButton ckB = (CtmCheckButton)sender;
                // Only the warning flag changes, so the histogram itself is not redrawn, only the
                // overlay.
                bWarning =  ckB.State == true ? true : false;
                changeHistWarningImage();
            }
        }

        //========================================
        // SetGuideParam
        //========================================
        private void SetGuideParam()
        {
            // The drop-down list is filled even when no usable image exists, so it is ready for
            // later calls.
            if (!bSetDropDownListColor) 
            {
                InitializeDropDownListColor();
            }
            // With no guide or no image the controls keep their constructor defaults and stay
            // disabled.
            if ( m_clGuideParam == null || m_clGuideParam.orgImage == null)
            {
                // ガイド未選択の場合、デフォルト値で画面を作成
                return;
            }
            else if( m_clGuideParam.orgImage.Width <= 0 || m_clGuideParam.orgImage.Height <= 0)
            {
                // A zero or negative size clears the image, so later calls stop at the earlier
                // null check.
                m_clGuideParam.orgImage = null;
                return;
            }
            // The blank graph is shown and inputs enabled before counting, which can take time on
            // large images.
            initImageView();
            textStepperBlue.Enabled = true;
            textStepperRed.Enabled = true;
            dropDownListColor.Enabled = true;
            // The same lock guards the warning overlay build, so counting and overlay creation
            // never run on the base image at once.
            Monitor.Enter(Utility.m_CritSecBaseImage);
            try
            {
                // 先に画像処理
                funcHistogram.rgbCount(m_clGuideParam.orgImage, thumbCreater);
                thumbCreater.SetData(m_clGuideParam.orgImage);

            }
            finally
            {
                Monitor.Exit(Utility.m_CritSecBaseImage);
            }

            // ガイドパラメータのパラメータ設定
            updateSettingInfo(m_clGuideParam.iBlueLevel, m_clGuideParam.iRedLevel, m_clGuideParam.eHistgramMode, m_clGuideParam.bWarning);
            // グラフ再描画
            viewHistogram();

        }

        //========================================
        // ヒストグラム画像の再描画
        //========================================
        private void viewHistogram()
        {
            // Reads the current stepper and drop-down values rather than the guide fields, so it
            // must run after updateSettingInfo has pushed those values into the controls.
            SKImage skImage = thumbCreater.makeHistogramImage(dropDownListColor.SelectedIndex, textStepperBlue.IntValue, textStepperRed.IntValue, new CGRect(0, 0, histgramGraphView.WidthRequest, histgramGraphView.HeightRequest));
            LanveNorUtility.Log("+++ before call ToNSImage in HistolCtrler viewHistogram()");
            UIImage nsImage = NSUtility.ToNSImageForHisto(skImage);
            LanveNorUtility.Log("--- after call ToNSImage in HistolCtrler viewHistogram()");
            if (nsImage != null)
            {
                // A separate fixed file from the placeholder, again overwritten on each redraw.
                string fileName = "viewHistogram.png";
                // Image保存
                nsImage.SaveAsPNG(fileName);
                // Image の設定
                string strFilePath = GetTmpFilePath(fileName);
                histgramGraphView.Source = strFilePath;
                nsImage.Dispose();
                nsImage = null;
            }
            // The Skia image is released once converted, because only the saved PNG is shown.
            if (skImage != null)
            {
                skImage.Dispose();
            }
            // Every redraw ends with a warning refresh, which also persists settings and notifies
            // listeners.
            changeHistWarningImage();
        }

        //========================================
        // ヒストグラム警告部分の画像変更
        //========================================
        private void changeHistWarningImage()
        {
            // Settings are saved before the subscriber check, so they persist even when nobody
            // listens.
            if ( m_clGuideParam != null ) 
            {
                m_clGuideParam.closeGuideInfoToPreference();
            }
            // Without subscribers the overlay is not computed at all.
            if (HandlerImageUpdate == null)
            {
                return;
            }
            // When warnings are off, the existing resImage is left as it was, but listeners are
            // still notified.
            if (m_clGuideParam != null && m_clGuideParam.bWarning)
            {
                Monitor.Enter(Utility.m_CritSecBaseImage);
                try
                {
                    SKImage warningImage = null;
                    // A null result keeps the previous overlay, so resImage is only replaced by a
                    // real image.
                    funcHistogram.viewWarningFormFile(m_clGuideParam.orgImage, textStepperBlue.IntValue, textStepperRed.IntValue, dropDownListColor.SelectedIndex, ref warningImage);
                    if (warningImage != null)
                    {
                        // The guide owns resImage; the old image is disposed before the new one is
                        // stored.
                        if (m_clGuideParam.resImage != null)
                        {
                            m_clGuideParam.resImage.Dispose();
                            m_clGuideParam.resImage = null;
                        }
                        m_clGuideParam.resImage = warningImage;
                    }
                }
                finally
                {
                    Monitor.Exit(Utility.m_CritSecBaseImage);
                }
            }
            // Raised after the lock is released, so handlers can take the lock themselves without
            // blocking.
            HandlerImageUpdate(null, null);
        }

        //========================================
        // 設定値の更新
        //========================================
        private void updateSettingInfo(int blueLevel, int redLevel, Common.HistCmbIdxEnum histCmbIndex, bool warning)
        {
            // 影・ハイライトの設定変更
            textStepperBlue.IntValue = blueLevel;
            // Limits are derived from the opposite level, e.g. shadow 10 and highlight 240 give a
            // shadow maximum of 239 and a highlight minimum of 11.
            textStepperBlue.MaxValue = redLevel - 1;
            textStepperRed.IntValue = redLevel;
            textStepperRed.MinValue = blueLevel + 1;

            // 影・ハイライト警告表示の設定変更
            ckBoxWarning.State = warning;

            // The stored mode enum is turned back into a drop-down index, relying on the same item
            // order as the list.
            dropDownListColor.SelectItem((int)histCmbIndex);
        }
        #region LoupeLockActive
        /// <summary>
        /// The setter ignores its value; the histogram does not react to the lock state.
        /// </summary>
        public Boolean LoupeLockActive
        {
            set
            {
                // Contextメニュー変更するためのフラグ。この隣接コントロールの各画像処理中かどうか。
                // 処理中の場合の挙動。
                // 画像処理中はメニュー変更をしない
                // 現状はヒストグラム部分は影響なし
                
            }
        }
        #endregion

        /// <summary>
        /// Sets only the check box; neither the guide's warning flag nor the overlay is updated
        /// here.
        /// </summary>
        public void updateWaringCheckBox(bool warning)
        {
            ckBoxWarning.State = warning;
        }
    }
} 
