/*
 * Histogram panel that wraps histgramGraphView with blue and red level steppers, a colour-mode
 * picker and a warning toggle, each of which forwards its value to the graph. When a native
 * handler attaches, the panel configures the graph, builds the picker once and seeds the controls
 * from Unit.PersistTable. AwakeFromNib then loads the persisted settings into the fields and asks
 * HandlerImageUpdate listeners to refresh. GuideParam should be assigned before the handler
 * attaches, because initImageView reads its guide package.
 */
using System;
using Common.CommonUtility;
using Microsoft.Maui.Controls;
using SkiaSharp;
using LanveNor.Ui.Guide;
using LanveNor.Ui.Common;


namespace LanveNor.Ui.Control;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class HistogramCtrl : ContentView
{
	private SKImage _imageLoad;
	private GuideParamBase _guideParam;
	private bool _loupLockActive;
	private Picker pickHgColor;

	public event EventHandler HandlerImageUpdate;
	public SKImage orgCtlImage { set => _imageLoad = value; }

	public GuideParamBase GuideParam { set => _guideParam = value; }

	private int iBlueLevel { get; set; }
	private int iRedLevel { get; set; }
	private bool bWarning { get; set; }
	private HistCmbIdxEnum eHistgramMode { get; set; }

    public HistogramCtrl()
    {
	    InitializeComponent();
	this.HandlerChanged += OnHandlerChanged;
    }

    public void OnHandlerChanged(object sender, EventArgs evt) {
     // A null Handler means the view is being detached, so nothing is reconfigured.
     if (this.Handler == null) return;
     
	    initImageView();
	    InitializeDropDownListColor();

	    // Removing each handler before adding it keeps it subscribed once, even when the handler
	    // changes several times.
	    textStepperBlue.ValueChanged -= HandleStepBlueValueChanged;
	    textStepperBlue.ValueChanged += HandleStepBlueValueChanged;
	    textStepperRed.ValueChanged -= HandleStepRedValueChanged;
	    textStepperRed.ValueChanged += HandleStepRedValueChanged;

	    // The picker handler is detached while the persisted index is applied, so that first
	    // assignment does not reach the graph. The steppers below are set with their handlers
	    // attached, so their values are forwarded.
	    this.pickHgColor.SelectedIndexChanged -= HandleListColorChanged;
	    this.pickHgColor.SelectedIndex = (int)Unit.PersistTable.geHistgramMode;
	    this.pickHgColor.SelectedIndexChanged += HandleListColorChanged;

            this.textStepperRed.Value = Unit.PersistTable.giHgRedLevel;
            this.textStepperBlue.Value = Unit.PersistTable.giHgBlueLevel;
	    ckBoxWarning.Clicked -= HandleLWarningChanged;
	    ckBoxWarning.Clicked += HandleLWarningChanged;
    }
    
    public void InitializeDropDownListColor() {
        // The picker is created only once, and later calls return so no duplicate is added.
        // Content must be a Layout for the Add below to work.
        if (this.pickHgColor != null) {
            return;
        }

        this.pickHgColor = new Picker();
        // Item i is the i-th name from Enum.GetNames, which orders names by underlying value.
        // HandleListColorChanged casts the index back, which matches the enum only while its
        // values run 0, 1, 2 and so on.
        foreach (string name in Enum.GetNames(typeof(HistCmbIdxEnum))) {
            this.pickHgColor.Items.Add(name);
        }
        ((Layout)this.Content).Add(this.pickHgColor);
    }

    public void AwakeFromNib() {
	    viewHistogram();
    }
    private void initImageView() {
	    // Factor 0 is applied outside the try. The 0.2 at the end is reached only if nothing in
	    // between throws; otherwise the exception is logged and the graph keeps 0.
	    histgramGraphView.setSplineFactor(0.0f);
	    try {
		    if (_imageLoad == null) {
			    histgramGraphView.CtRcUpdate(0,0);
		    }
		    else {
			    histgramGraphView.CtRcUpdate(_imageLoad.Width,_imageLoad.Height);
		    }
            histgramGraphView.setHGuideVisibility(false);
            histgramGraphView.setVGuideVisibility(false);
            this.histgramGraphView.FrameColor = Ui.UTConstant.guideFrameColor;
            histgramGraphView.setTriangleVisibility(false);
            histgramGraphView.setToneCurveVisibility(false);
		    histgramGraphView.setSplineFactor(0.2f);
		    
		    histgramGraphView.GuidePackage = _guideParam._guideCtrl.GuiPackage;
	    }
	    catch (Exception e) {
		    routine.traceLog(e);
	    }
    }

    protected void Dispose(bool disposing) {
	    this.eHistgramMode = HistCmbIdxEnum.Basic;
    }
    
    public void viewStop() {
	    histgramGraphView.viewStop();
    }

    private void HandleStepBlueValueChanged(object sender, EventArgs e) {
	    this.iBlueLevel = (int)this.textStepperBlue.Value;
	    this.histgramGraphView.updateBlueLevel(this.iBlueLevel);
    }
    
    private void HandleStepRedValueChanged(object sender, EventArgs e) {
	    this.iRedLevel = (int)this.textStepperRed.Value;
	    this.histgramGraphView.updateRedLevel(this.iRedLevel);
    }
							
	private void HandleListColorChanged(object sender, EventArgs e) {
		this.eHistgramMode = (HistCmbIdxEnum)this.pickHgColor.SelectedIndex;
	    this.histgramGraphView.updateColorListIndex(this.eHistgramMode);
	}
	
	private void HandleLWarningChanged(object sender, EventArgs e) {
		// The flag is toggled rather than read from the control, so it must already match the
		// shown image; updateWaringCheckBox sets it explicitly.
		this.bWarning = !this.bWarning;
	    this.changeHistWarningImage();
	    this.histgramGraphView.updateWaringCheckBox(this.bWarning);
	}
	
	private void SetGuideParam() {
        // Raises the event with the loaded image as sender, whereas viewHistogram raises it with a
        // null sender.
        HandlerImageUpdate?.Invoke(_imageLoad, EventArgs.Empty);
	}

    private void viewHistogram() {
        // A negative persisted mode is reset to Basic before it is copied into eHistgramMode.
        try {
            // Set Current Values
            if (Unit.PersistTable.geHistgramMode < 0) Unit.PersistTable.geHistgramMode = (HistCmbIdxEnum.Basic);
            // Updata Histogram
            if (this.IsEnabled) HandlerImageUpdate?.Invoke(null, EventArgs.Empty);

            this.iBlueLevel = Unit.PersistTable.giHgBlueLevel;
            this.iRedLevel = Unit.PersistTable.giHgRedLevel;
            this.bWarning = Unit.PersistTable.gbHgWarning;
            this.eHistgramMode = Unit.PersistTable.geHistgramMode;
            this.histgramGraphView.updateColorListIndex(this.eHistgramMode);
        } catch (Exception e) {
            // Any failure here shows the error and then ends the process with exit code 1.
            Unit.showExceptionMessage(e,this);
            Environment.Exit(1);
        }
    }
    
    private void changeHistWarningImage() {// Warning Image Change
	    if (bWarning) {
		    this.ckBoxWarning.Source = ImageSource.FromFile("histWarningOn.png");
	    }
	    else {
		    this.ckBoxWarning.Source = ImageSource.FromFile("histWarningOff.png");
	    }
    }

    /// <summary>
    /// Only stores the values; nothing is pushed to the graph or the warning image.
    /// </summary>
    private void updateSettingInfo(int blueLevel, int redLevel, HistCmbIdxEnum histCmbIndex,bool warning){
	    this.iBlueLevel = blueLevel;
	    this.iRedLevel = redLevel;
	    this.eHistgramMode = histCmbIndex;
	    this.bWarning = warning;
    }

 	public bool LoupeLockActive { set => _loupLockActive = value; }

	public void updateWaringCheckBox(bool warning) {
		this.bWarning = warning;
		this.changeHistWarningImage();
		this.histgramGraphView.updateWaringCheckBox(this.bWarning);
	}
}
