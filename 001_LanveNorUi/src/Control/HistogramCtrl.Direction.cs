/*
 * Runs a histogram panel. Two custom text steppers set a lower (blue) and upper (red) level from 0
 * to 255, a drop-down picks the channel view, and a checkbox turns the warning overlay on or off.
 * Assigning GuideParam or orgCtlImage passes the source image to SetGuideParam. That method counts
 * the image's colours under a shared lock, loads the saved settings into the controls and redraws.
 * Stepper and drop-down changes write into the shared guide parameter object and redraw through
 * viewHistogram. Those changes and checkbox changes all end in changeHistWarningImage, which saves
 * the settings and raises HandlerImageUpdate.
 */
using System;
using System.Drawing;
using System.Threading;
using AppKit;
using CoreGraphics;
using Foundation;
using LanveNor.Common;
using Manager = LanveNor.Manager;
using Guide = LanveNor.Ui.Guide;
using Ui = LanveNor.Ui;
using PreferenceManager = LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Control
{
    public partial class HistogramCtrlController : NSViewController
    {
        #region === Event handler ===

        /// <summary>
        /// Raised with a null sender and null args at the end of changeHistWarningImage. When no
        /// handler is attached, that method returns early and the warning image is not rebuilt
        /// either.
        /// </summary>
        public event System.EventHandler HandlerImageUpdate;

        #endregion

        #region Member variable
        /// <summary>
        /// Both are created in AwakeFromNib to replace the placeholder outlet views, and are set
        /// back to null in Dispose.
        /// </summary>
        private LanveNor.Ui.UiParts.CtmTextStepperController textStepperBlueController;
        private LanveNor.Ui.UiParts.CtmTextStepperController textStepperRedController;

        /// <summary>
        /// Created on first use by initImageView as a subview covering histgramGraphView;
        /// viewHistogram reads its Frame and so needs it to exist already.
        /// </summary>
        private AppKit.NSImageView _nsImageView;

        /// <summary>
        /// Holds the source image, levels, mode, warning flag and result image. The private setters
        /// below write into it, and changeHistWarningImage saves it to preferences.
        /// </summary>
        private Guide.GuideParamBase m_clGuideParam;

        /// <summary>
        /// SetGuideParam has funcHistogram count the image into thumbCreater; viewHistogram then
        /// draws the graph from thumbCreater's data.
        /// </summary>
        private FuncHistogram funcHistogram = new FuncHistogram();
        private LanveNor.Ui.Guide.HistgramImage thumbCreater = new LanveNor.Ui.Guide.HistgramImage();
        #endregion

        #region === Field ===

        /// <summary>
        /// Write-only. It does nothing until GuideParam has been assigned; after that it replaces
        /// the source image and reruns SetGuideParam.
        /// </summary>
        public System.Drawing.Image orgCtlImage
        {
            set
            {
                if ( null != m_clGuideParam ) {
                    m_clGuideParam.orgImage = value;
                    
                    SetGuideParam();
                }
            }
        }

        /// <summary>
        /// Write-only, and a null value throws when orgImage is read. With no image the graph is
        /// reset to an empty histogram and the controls are not enabled here.
        /// </summary>
        public LanveNor.Ui.Guide.GuideParamBase GuideParam { set {
                m_clGuideParam = value;
                if(m_clGuideParam.orgImage != null) {
                    SetGuideParam();
                } else {
                    initImageView();
                }
            }
        }

        /// <summary>
        /// Each of these setters drops the value silently while no guide parameter object has been
        /// assigned.
        /// </summary>
        private int iBlueLevel { set { if(null != m_clGuideParam) m_clGuideParam.iBlueLevel = value; } }
        private int iRedLevel { set { if(null != m_clGuideParam) m_clGuideParam.iRedLevel = value; } }
        private bool bWarning { set { if(null != m_clGuideParam) m_clGuideParam.bWarning = value; } }
        private LanveNor.Ui.Common.HistCmbIdxEnum eHistgramMode { set { if(null != m_clGuideParam) m_clGuideParam.eHistgramMode = value; } }
        #endregion
        // Called when created from unmanaged code
        public HistogramCtrlController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public HistogramCtrlController(NSCoder coder) : base(coder)
        {
            Initialize();
        }
        // Call to load from the XIB/NIB file
        public HistogramCtrlController() : base("HistogramCtrl", NSBundle.MainBundle)
        {
            Initialize();
        }
        // Shared initialization code
        void Initialize()
        {
        }
        
        //strongly typed view accessor
        public new HistogramCtrl View
        {
            get
            {
                return (HistogramCtrl)base.View;
            }
        }

        public override void AwakeFromNib ()
        {
            base.AwakeFromNib ();

            NSView view = View;

            // The XIB holds plain placeholder views. Each one is replaced by a stepper controller
            // at the same frame with limits 0..255. The placeholder is then removed and released,
            // so the outlet is null afterwards.
            if (textStepperBlue != null) {
                CGRect frame = this.textStepperBlue.Frame;
                textStepperBlueController = new LanveNor.Ui.UiParts.CtmTextStepperController ();
                textStepperBlueController.View.Frame = frame;
                textStepperBlueController.MaxValue = 255;
                textStepperBlueController.MinValue = 0;
                // Blue starts at 0 and red at 255, which spans the full range, until
                // updateSettingInfo loads the saved levels.
                textStepperBlueController.IntValue = 0;
                textStepperBlueController.DisplayType = LanveNor.Ui.UiParts.CtmTextStepperController.TYPES.PLANE;
                textStepperBlueController.StepperValueChanged += HandleStepBlueValueChanged;
                view.AddSubview (textStepperBlueController.View);
                this.textStepperBlue.RemoveFromSuperview ();
                this.textStepperBlue.Dispose();
                this.textStepperBlue = null;
            }
            if (textStepperRed != null) {
                CGRect frame = this.textStepperRed.Frame;
                textStepperRedController = new LanveNor.Ui.UiParts.CtmTextStepperController ();
                textStepperRedController.View.Frame = frame;
                textStepperRedController.MaxValue = 255;
                textStepperRedController.MinValue = 0;
                textStepperRedController.IntValue = 255;
                textStepperRedController.DisplayType = LanveNor.Ui.UiParts.CtmTextStepperController.TYPES.PLANE;
                textStepperRedController.StepperValueChanged += HandleStepRedValueChanged;
                view.AddSubview (textStepperRedController.View);
                this.textStepperRed.RemoveFromSuperview ();
                this.textStepperRed.Dispose();
                this.textStepperRed = null;
            }

            // Setting Resource Txt
            NSUtility.SetupResourceTxt(this.View.Subviews);

            LanveNor.Manager.PreferenceManager.StringTxtData ReadStringTxtData;
            System.Drawing.Color         clDefaultColor;
            AppKit.NSFont                clDefaultFont;
            ReadStringTxtData = PreferenceManager.PreferenceManager.getStringTxtData(StringTextUtility.GetStringText("E_STR_ADJ_HIST_WARN_SHADOW"));
            // When no text data is found, the stepper keeps its default font and colour.
            if (ReadStringTxtData != null)
            {
                clDefaultColor = ReadStringTxtData.StringColor;                            
                clDefaultFont = ReadStringTxtData.StringFont;

                // texbox prameter for warning Blue level(255)
                textStepperBlueController.TextFont = clDefaultFont;
                textStepperBlueController.TextColor = clDefaultColor;
            }
            ReadStringTxtData = PreferenceManager.PreferenceManager.getStringTxtData(StringTextUtility.GetStringText("E_STR_ADJ_HIST_WARN_HILIGHT"));
            if (ReadStringTxtData != null)
            {
                clDefaultColor = ReadStringTxtData.StringColor;
                clDefaultFont = ReadStringTxtData.StringFont;

                // texbox prameter for warning Red level(255)
                textStepperRedController.TextFont = clDefaultFont;
                textStepperRedController.TextColor = clDefaultColor;
            }

            textStepperBlueController.MouseDownContinuously = true;
            textStepperRedController.MouseDownContinuously = true;
            
            System.Collections.Generic.List<System.String> dataList = new System.Collections.Generic.List<System.String>();
          
            //ComboBox
            string[] arrayComboBoxKey = new string[] { "E_STR_ADJ_HIST_CMB_ALL"      //write in config E_INFO_ADJ_HIST_STR, too
                                                            , "E_STR_ADJ_HIST_CMB_INTENSITY" //write in config E_INFO_ADJ_HIST_STR, too
                                                            , "E_STR_ADJ_HIST_CMB_RED"       //write in config E_INFO_ADJ_HIST_STR, too
                                                            , "E_STR_ADJ_HIST_CMB_GREEN"     //write in config E_INFO_ADJ_HIST_STR, too
                                                            , "E_STR_ADJ_HIST_CMB_BLUE"       //write in config E_INFO_ADJ_HIST_STR, too
            };
            Manager.PreferenceManager.StringTxtData stringTxtData;
            dataList = new System.Collections.Generic.List<string>();
            foreach (string key in arrayComboBoxKey)
            {
                stringTxtData = Manager.PreferenceManager.PreferenceManager.getStringTxtData(StringTextUtility.GetStringText(key));
                // A missing entry still adds an empty string so the later indices keep their
                // positions. The list font ends up as the font of the last entry that had text.
                if (stringTxtData != null && !String.IsNullOrEmpty(stringTxtData.Text))
                {
                    dataList.Add(stringTxtData.Text);
                    this.dropDownListColor.Font = stringTxtData.StringFont;
                }
                else
                {
                    dataList.Add("");
                }
            }

            NameListDataSource comboBoxDataSource = new  NameListDataSource(dataList);
            dropDownListColor.UsesDataSource = true;
            dropDownListColor.DataSource = comboBoxDataSource;

            // Runs before SelectionChanged is attached below, so this initial selection does not
            // trigger a redraw.
            dropDownListColor.SelectItem (0);

            #region Init image warning
            ckBoxWarning.State = NSCellStateValue.Off;
             #endregion

            // Init view histogram real
            initImageView();
            
            // The steppers and drop-down stay disabled until SetGuideParam receives an image with
            // a positive size.
            textStepperBlueController.Enabled = false;
            textStepperRedController.Enabled = false;

            ckBoxWarning.Activated += HandleLWarningChanged;

            dropDownListColor.SelectionChanged +=HandleListColorChanged;

            dropDownListColor.Enabled = false;
        }

        /// <summary>
        /// Draws an empty histogram sized to the graph area, converts it to an NSImage and shows
        /// it. The image view is created on the first call and reused after that.
        /// </summary>
        private void initImageView()
        {
            System.Drawing.Image tmpImg = funcHistogram.initHistgram(this.histgramGraphView.Frame.Size);
            LanveNorUtility.Log("+++ before call ToNSImage in HistolCtrler initImageView()", false);
            NSImage img = NSUtility.ToNSImageForHisto(tmpImg);
            LanveNorUtility.Log("--- before call ToNSImage in HistoCtrler initImageView()", false);

            if (img != null)
            {
                if (_nsImageView == null)
                {
                    var imageView = new NSImageView(this.histgramGraphView.Bounds);
                    this.histgramGraphView.AddSubview(imageView);
                    this._nsImageView = imageView;
                }
                if (_nsImageView.Image != null)
                {
                    // The previous image is released before the new one is assigned, so repeated
                    // calls do not keep old images.
                    _nsImageView.Image.Dispose();
                    _nsImageView.Image = null;
                }
                _nsImageView.Image = img;
                img.Dispose();
                img = null;
            }
        }
        /// <summary>
        /// Detaches the stepper handlers and removes their views before the designer outlets are
        /// released. HandlerImageUpdate is cleared after the base dispose.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (textStepperBlueController != null) {
                textStepperBlueController.StepperValueChanged -= HandleStepBlueValueChanged;

                this.textStepperBlueController.View.RemoveFromSuperview ();
                this.textStepperBlueController.Dispose ();
                this.textStepperBlueController = null;
            }

            if (textStepperRedController != null) {
                textStepperRedController.StepperValueChanged -= HandleStepRedValueChanged;
                this.textStepperRedController.View.RemoveFromSuperview ();
                this.textStepperRedController.Dispose();
                this.textStepperRedController = null;
            }

            #region Free image warning
            ckBoxWarning.Activated  -= HandleLWarningChanged;
             #endregion

            dropDownListColor.Activated-= HandleListColorChanged;
            this.View.Dispose ();
            ReleaseDesignerOutlets ();
            base.Dispose (disposing);
            
            HandlerImageUpdate = null;
        }
    
    public void viewStop() {
    }
    #region === EventHandler ===
    /// <summary>
    /// A blue change turns warning on and raises red's minimum to blue+1 so red stays above blue.
    /// For example, blue 100 makes red's minimum 101. It then stores the level and redraws.
    /// </summary>
    private void HandleStepBlueValueChanged(System.Object sender, System.EventArgs e)
    {
        if(sender == textStepperBlueController) {
           ckBoxWarning.State = NSCellStateValue.On;
           bWarning = true;
                                        
            // change min limit of Red Level
            textStepperRedController.MinValue = textStepperBlueController.IntValue + 1;
            iBlueLevel = textStepperBlueController.IntValue;
            viewHistogram();
        }
    }
    /// <summary>
    /// Same as the blue handler in the other direction: red 200 lowers blue's maximum to 199.
    /// </summary>
    private void HandleStepRedValueChanged(System.Object sender, System.EventArgs e)
    {
        if(sender == textStepperRedController) {
           ckBoxWarning.State = NSCellStateValue.On;
           bWarning = true;
            // change max limit of Blue Level
            textStepperBlueController.MaxValue = textStepperRedController.IntValue - 1;
            iRedLevel = textStepperRedController.IntValue;
            viewHistogram();
        }
    }

    /// <summary>
    /// The index is cast directly to HistCmbIdxEnum, so the key order in AwakeFromNib decides which
    /// mode each entry selects.
    /// </summary>
    private void HandleListColorChanged(object sender, EventArgs e)
    {
        if(sender == dropDownListColor) {
            eHistgramMode = (LanveNor.Ui.Common.HistCmbIdxEnum)(int)dropDownListColor.SelectedIndex;
            viewHistogram();
        }
    }
    /// <summary>
    /// Only the warning image step runs here; the histogram graph is not redrawn.
    /// </summary>
    private void HandleLWarningChanged(object sender, EventArgs e)
    {
        if(sender == ckBoxWarning) {
           bWarning = ckBoxWarning.State == NSCellStateValue.On;
            changeHistWarningImage();
        }
    }
    #endregion
    
    #region === Private ===
    /// <summary>
    /// Returns early when there is no parameter object or no image. An image with zero or negative
    /// width or height is removed from the parameter object, and the controls are not enabled.
    /// </summary>
    private void SetGuideParam()
    {
        if(null == m_clGuideParam || null == m_clGuideParam.orgImage) {
             return ;
        }

        

        if(this.m_clGuideParam.orgImage.Size.Width <= 0 ||m_clGuideParam.orgImage.Size.Height <= 0) {
            m_clGuideParam.orgImage = null;
            return ;
        }
        initImageView();

        textStepperBlueController.Enabled = true;
        textStepperRedController.Enabled = true;
        dropDownListColor.Enabled = true;
        

        // The colour counting and SetData both read orgImage while holding the shared base-image
        // lock, so they cannot overlap with other code that takes Utility.m_CritSecBaseImage.
        Monitor.Enter(Ui.Utilities.Utility.m_CritSecBaseImage);
        try{
            funcHistogram.rgbCount(m_clGuideParam.orgImage, thumbCreater);
            thumbCreater.SetData( m_clGuideParam.orgImage);
        }
        finally
        {
            Monitor.Exit(Ui.Utilities.Utility.m_CritSecBaseImage);
        }
        // The saved levels, mode and warning flag go into the controls before the redraw, because
        // viewHistogram reads its values from the controls and not from the parameter object.
        updateSettingInfo(  m_clGuideParam.iBlueLevel,
                            m_clGuideParam.iRedLevel,
                            m_clGuideParam.eHistgramMode,
                            m_clGuideParam.bWarning );
        viewHistogram();
    }

    // redraw view histogram
    private void viewHistogram()
    {
            // Mode and levels are taken from the controls, and the size from the image view's
            // frame, so initImageView must have run before this.
            System.Drawing.Image tmpImg = thumbCreater.makeHistogramImage(
                        (int)dropDownListColor.SelectedIndex,
                        textStepperBlueController.IntValue,
                        textStepperRedController.IntValue,
                        this._nsImageView.Frame);
            LanveNorUtility.Log("+++ before call ToNSImage in HistolCtrler viewHistogram()", false);
            NSImage img = NSUtility.ToNSImageForHisto(tmpImg);
            LanveNorUtility.Log("--- after call ToNSImage in HistolCtrler viewHistogram()", false);

            if (img != null)
            {
                if (_nsImageView.Image != null)
                {
                    _nsImageView.Image.Dispose();
                    _nsImageView.Image = null;
                }
                _nsImageView.Image = img;
                img.Dispose();
                img = null;
            }
            // tmpImg is disposed whether or not the conversion produced an NSImage.
            tmpImg.Dispose();
        
            changeHistWarningImage();
    }

    /// <summary>
    /// Saves the parameter object to preferences on every call. Only when a listener is attached
    /// and warning is on does it rebuild the warning image file under the base-image lock. The
    /// listener is then notified.
    /// </summary>
    private void changeHistWarningImage()
    {
        if(null != m_clGuideParam) {
            m_clGuideParam.closeGuideInfoToPreference();
        }
        
        if(null == HandlerImageUpdate) {
            return;
        }
        
        if ( m_clGuideParam.bWarning ) {
             Monitor.Enter(Ui.Utilities.Utility.m_CritSecBaseImage);
            try{
                // update warining
                string helpFilePath = "";
                // helpFilePath is filled by reference with the path of the generated warning
                // image, which is loaded below.
                funcHistogram.viewWarningFormFile(m_clGuideParam.orgImage,
                    this.textStepperBlueController.IntValue, this.textStepperRedController.IntValue, (int)dropDownListColor.SelectedIndex,
                    ref helpFilePath);
                
                // resImage is reloaded from the file only when one is already set; a null resImage
                // stays null.
                if ( null != m_clGuideParam.resImage)
                {
                    m_clGuideParam.resImage.Dispose ();
                    m_clGuideParam.resImage = null;

                    m_clGuideParam.resImage = Image.FromFile ( helpFilePath );
                }
            }
            finally
            {
                Monitor.Exit(Ui.Utilities.Utility.m_CritSecBaseImage);
            }
        }

        if(null != this.HandlerImageUpdate) {
            this.HandlerImageUpdate(null, null );
        }
    }

    /// <summary>
    /// Each stepper's limit comes from the other's value, following the handlers' rule. For
    /// example, blue 30 and red 220 give blue a maximum of 219 and red a minimum of 31.
    /// </summary>
    private void updateSettingInfo( int blueLevel ,
                                    int redLevel ,
                                    LanveNor.Ui.Common.HistCmbIdxEnum histCmbIndex ,
                                    bool warning ) {
        this.textStepperBlueController.IntValue = blueLevel ;
        this.textStepperBlueController.MaxValue = redLevel - 1 ;
        this.textStepperRedController.IntValue = redLevel ;
        this.textStepperRedController.MinValue = blueLevel + 1 ;
        
        this.ckBoxWarning.State = warning ? NSCellStateValue.On : NSCellStateValue.Off ;
        this.dropDownListColor.SelectItem ((int)histCmbIndex);
        
        this.View.DisplayIfNeeded();
    }

    
    #endregion
    

    /// <summary>
    /// The setter accepts the value and does nothing with it.
    /// </summary>
    public bool LoupeLockActive { set {} }

        
    /// <summary>
    /// Sets only the checkbox. The parameter object's warning flag and the warning image are left
    /// unchanged.
    /// </summary>
    public void updateWaringCheckBox(bool warning) {
         ckBoxWarning.State = warning ? NSCellStateValue.On : NSCellStateValue.Off ;
    }

    }
}
