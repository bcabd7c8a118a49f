/*
 * Navigation panel beside a picture box, where a loupe-lock toggle button and a preview checkbox
 * drive the CtmPictureBox supplied through PictureBoxController. Display-rectangle events record
 * the new rectangle and redraw guideView. The controller must be assigned before AwakeFromNib or
 * any button, checkbox or rectangle event runs, because every handler dereferences it. After a
 * rectangle change, a one-second repeating timer keeps checking until the picture box reports both
 * an image path and a view, then stops itself.
 */
using System;
using Common_MAUI.Compatibility;
using Common.CommonUtility;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using LanveNor.Ui.Guide;
using Microsoft.Maui.Graphics;

namespace LanveNor.Ui.Control;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DispGuideNaviCtrl : ContentView
{
    private CtmPictureBox _picBoxCtrl;
    private GuideParamBase _guideParam;
    private bool _bInitRcDisp;
    private Rect _loupeLockRc;

    #region 見切れ防止対応
    private IDispatcherTimer? timer;
    #endregion

    public DispGuideNaviCtrl() 
	{
		Initialize();
	}
	
		// Make sure you call this
	private void Initialize()
	{
        InitializeComponent();
        
        this.HandlerChanged += OnHandlerChanged;
        // Activated only adds handlers, so this line subscribes HandleActivated to the button's
        // click event.
        this.btnLoupeLock.Activated = HandleActivated;
        this.chkPrev.CheckedChanged += HandleStateChanged;
    }

    public CtmPictureBox PictureBoxController { set => _picBoxCtrl = value; }
    public GuideParamBase GuideParam { set => _guideParam = value; }
    public bool bInitRcDisp { set => _bInitRcDisp = value; }

    public void OnHandlerChanged(System.Object? sender, EventArgs evt) {
        // Only the ON status moves the loupe button, to a square at x 207, y 2; any other status
        // keeps the layout from XAML.
        switch (Unit.PersistTable.giPreviewStatus) {
            case Ui.Common.PreviewEnum.ON:
                this.btnLoupeLock.SetValue(Microsoft.Maui.Controls.AbsoluteLayout.LayoutBoundsProperty, new Rect(207, 2, UTConstant.iLoupeBtnSize, UTConstant.iLoupeBtnSize));   //2019.12.05 Posision change
                break;
            default:
                break;
        }
    }

    public void AwakeFromNib() {
        // Statuses other than ON and OFF leave the checkbox and ArrowKeyPress unchanged.
        switch (Unit.PersistTable.giPreviewStatus) {
            case Ui.Common.PreviewEnum.ON:
                this.chkPrev.IsChecked = true;
                _picBoxCtrl.ArrowKeyPress = true;
                break;
            case Ui.Common.PreviewEnum.OFF:
                this.chkPrev.IsChecked = false;
                _picBoxCtrl.ArrowKeyPress = false;

                break;
        }
    }

    protected void Dispose(bool disposing) {
    }
    private void HandleActivated(object sender, EventArgs e)
    {
        this.btnLoupeLock.State = !this.btnLoupeLock.State;
        // The State setter does not refresh the image, so Display is needed to show the toggled
        // look before the picture box updates its loupe target.
        this.btnLoupeLock.Display();
        _picBoxCtrl.updateLoupeTarget();
    }

    private void HandleStateChanged(object sender, EventArgs e)
    {
        _picBoxCtrl.ArrowKeyPress = this.chkPrev.IsChecked;
    }

    private void HandleDispRectChanged(object sender, DispRectUpdatedEventArgs e)
    {
        // Rectangle events may arrive off the UI thread. Both branches run the same three steps,
        // the first through Dispatcher.Dispatch.
        if (this.Dispatcher.IsDispatchRequired)
        {
            this.Dispatcher.Dispatch(() => {
                // On UI Thread
                setImageFileInfo();

                // Update Grid
                LoupeLockRc = new Rect(e.Rectangle.X, e.Rectangle.Y, e.Rectangle.Width, e.Rectangle.Height);
                this.guideView.Invalidate();
            });
        }
        else {
            setImageFileInfo();

            // Update Grid
            LoupeLockRc = new Rect(e.Rectangle.X, e.Rectangle.Y, e.Rectangle.Width, e.Rectangle.Height);
            this.guideView.Invalidate();
        }
    }

    private Rect LoupeLockRc {
        set => _loupeLockRc = value;
    }
        
    private void HandleDispRectDragged(object sender, DispRectDraggedEventArgs e)
    {
        // Update Thumbnail Window
        LoupeLockRc = new Rect(e.Rectangle.X, e.Rectangle.Y, e.Rectangle.Width, e.Rectangle.Height);
        this.guideView.Invalidate();
    }

    #region 見切れ防止対応
    private void setImageFileInfo() {
        // Any running timer is stopped and dropped first, so repeated rectangle changes leave at
        // most one active polling timer.
        if (this.timer != null) {
            this.timer.Stop();
            this.timer = null;
        }

        this.timer = Dispatcher.CreateTimer();
        this.timer.Interval = TimeSpan.FromMilliseconds(1000);
        this.timer.Tick += (s, e) => updateThumbnail();
        this.timer.IsRepeating = true;
        this.timer.Start();
    }

    private void updateThumbnail() {
        string imagePath = _picBoxCtrl.CurrentImagePath;

        // Until both the image path and the view exist, the timer ticks every second without
        // redrawing. On the first tick where both are present, it redraws once and stops.
        if (imagePath is not null && _picBoxCtrl.CurrentView is not null) {
            this.guideView.Invalidate();
            this.timer?.Stop();
            this.timer = null;
        }
    }

    #endregion 見切れ防止対応
}
