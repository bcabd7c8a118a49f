/*
 * Shows a navigator thumbnail of the current image and keeps its display rectangle in step with a
 * picture box. The GuideParam setter loads the per-image state (colour or mono preview, loupe
 * lock, file type) and rebuilds the thumbnail. The picture box's DispRectUpdated events move the
 * rectangle in the thumbnail, and dragging that rectangle scrolls the picture box's enclosing
 * scroll view. The loupe lock button and the preview check button write their changes back into
 * the same GuideParamBase. Handlers attached in Initialize and in the PictureBoxController setter
 * are detached in Dispose.
 */
using LanveNor.Ui.Guide;
using LanveNor.Common;
using LanveNor.Manager;
using UIKit;
using Foundation;
using System;

namespace LanveNor.Ui.Control;
public partial class DispGuideNaviCtrl: ContentView
{
    /// <summary>
    /// Drives the rectangle shown in the thumbnail and is the target that thumbnail drags scroll;
    /// it may be null until assigned.
    /// </summary>
    CtmPictureBox m_pictureBoxController;
    /// <summary>
    /// Holds the state of the current image; methods that read it after GuideParam is set assume it
    /// is non-null.
    /// </summary>
    GuideParamBase m_clGuideParam;

    public DispGuideNaviCtrl () : base ()
    {
        InitializeComponent ();
		Initialize();
    }

	void Initialize()
    {
        guideView.DispRectDragged += HandleDispRectDragged;

    	btnLoupeLock.Activated += HandleActivated;
		chkPrev.Activated += HandleStateChanged;
    }

	public bool thumbnailCallback()
	{
		return false;
	}

	public CtmPictureBox PictureBoxController {
		set {
			// The old controller is detached before the new one is attached, so the handler is
			// never subscribed twice and a replaced controller no longer moves the rectangle.
			if (m_pictureBoxController != null) {
				m_pictureBoxController.DispRectUpdated -= HandleDispRectChanged;
			}
			m_pictureBoxController = value;
			if (m_pictureBoxController != null) {
				m_pictureBoxController.DispRectUpdated += HandleDispRectChanged;
			}
		}
	}

	public GuideParamBase GuideParam {
		set {

	        if( value  != null) {
			    // A parameter set without an original image clears the previous thumbnail, so a
			    // stale image is not left on screen.
			    if( value.orgImage == null  &&  guideView.Image != null){
				    guideView.Image.Dispose();
    				guideView.Image = null;
	    		}
            }
			m_clGuideParam = value;

			// Clicks the check button only when its state differs from the stored colour-preview
			// flag, so the button ends up matching bColorPrev.
			if(m_clGuideParam.bColorPrev && !chkPrev.State || !m_clGuideParam.bColorPrev && chkPrev.State){
				chkPrev.PerformClick (this);
			}
			// The button shows as on for both the setting-lock and the lock states.
			btnLoupeLock.State = m_clGuideParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_STATUS_SETTING_LOCK ||
								 m_clGuideParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_STATUS_LOCK;
			// Loupe lock can be pressed only in loupe mode and while no picker mode is active.
			btnLoupeLock.Enabled = m_clGuideParam.bLoupeMode && m_clGuideParam.ePickerMode == E_PICKER_MODE.E_PICKER_MODE_INVALID;
			setImageFileInfo();
            
			updateThumbnail();
			// This must run after m_clGuideParam is assigned, because the LoupeLockRc setter reads
			// sizeImageShoot from it.
			LoupeLockRc = new Microsoft.Maui.Graphics.Rect(value.rcLoupeLock.X,value.rcLoupeLock.Y,value.rcLoupeLock.Width,value.rcLoupeLock.Height);
		}
	}

	public bool bInitRcDisp {
		set {
			guideView.bInitRcDisp = value;
		}
	}
    public void OnHandlerChanged(object sender, EventArgs evt)
    {
        this.AwakeFromNib();
	}

	public void AwakeFromNib()
    {
		var _instance = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
		// Assigns the four off-state images and then the three on-state images of the loupe lock
		// button.
		_instance.SetupButtonImage(btnLoupeLock, "lopelock_stay.png", "lopelock_rollover.png", "lopelock_onstay.png", "lopelock_non_active.png");
		_instance.SetupButtonImageOn(btnLoupeLock, "lopelock_onstay.png", "lopelock_onrollover.png", "lopelock_stay.png");

		// The saved preview choice is restored when the view is attached; colour is the default.
		chkPrev.State = m_clGuideParam == null || m_clGuideParam.bColorPrev;

    	// Applies resource text to the subviews of both the main content and the check button's
    	// layout.
    	NSUtility.SetupResourceTxt(((Content.Handler.PlatformView as UIView).Subviews));
    	NSUtility.SetupResourceTxt(((chkPrev.AbsLayout.Handler.PlatformView as UIView).Subviews));

		updateThumbnail();
	}

	protected void Dispose(bool disposing)
    {
		// Detaches each handler attached in Initialize and in the PictureBoxController setter,
		// then releases the thumbnail image.
		guideView.DispRectDragged -= HandleDispRectDragged;

		btnLoupeLock.Activated -= HandleActivated;
		chkPrev.Activated -= HandleStateChanged;

		if (m_pictureBoxController != null) {
			m_pictureBoxController.DispRectUpdated -= HandleDispRectChanged;
			m_pictureBoxController = null;
		}
		if (guideView.Image != null)
        {
			guideView.Image.Dispose();
			guideView.Image = null;
		}
	}

	void HandleActivated(object sender, EventArgs e)
	{
		// The status cycles from setting-lock or lock to unlock, and from unlock to setting-lock;
		// any other status stays unchanged, and the active review window is notified afterwards.
		m_clGuideParam.bLoupeLockMode = !m_clGuideParam.bLoupeLockMode;
		if (m_clGuideParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_STATUS_SETTING_LOCK || m_clGuideParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_STATUS_LOCK) {
			m_clGuideParam.eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_STATUS_UNLOCK;
		} else if (m_clGuideParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_STATUS_UNLOCK) {
			m_clGuideParam.eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_STATUS_SETTING_LOCK;
		}
		var _instance = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
		_instance.GetActiveReveiwWindow().HandleLoupeLockModeChanged(sender,e);
	}

	void HandleStateChanged(object sender, EventArgs e)
	{
		CtmCheckButton _sender = sender as CtmCheckButton;
        if( m_clGuideParam != null ) {
			m_clGuideParam.bColorPrev = _sender.State;
		}
		updateThumbnail();
	}

	void HandleDispRectChanged(object sender, DispRectUpdatedEventArgs e)
	{
		// Updates are ignored until a thumbnail exists. The event's size and rectangle are
		// converted to MAUI types before being handed to the guide view.
		if (guideView.Image != null)
        {
			var pictureBox = sender as CtmPictureBox;
			if (pictureBox != null)
            {
				Microsoft.Maui.Graphics.Size size = new( e.Size.Width, e.Size.Height );
				Microsoft.Maui.Graphics.Rect rect = new( e.DispRect.X, e.DispRect.Y, e.DispRect.Width, e.DispRect.Height);

				guideView.UpdateDisplay(size, rect, pictureBox.PixelSize);
			}
		}
	}
	Microsoft.Maui.Graphics.Rect LoupeLockRc
	{
        set {
            // Scales the rectangle against the shot image size, not the thumbnail size.
            Microsoft.Maui.Graphics.Size sizeOrg = new(m_clGuideParam.sizeImageShoot.Width,m_clGuideParam.sizeImageShoot.Height);
			guideView.UpdateLoupeLockRc(sizeOrg, value);
		}
	}

	void HandleDispRectDragged(object sender, DispRectDraggedEventArgs e)
	{
		// A drag does not scroll while loupe lock is active, in fit-in mode, or below fit
		// magnification.
		if( m_pictureBoxController.LoupeLockActive == true) {
			return;
		}
		if (m_pictureBoxController.FitIn == true) {
			return;
		}
		if (m_pictureBoxController.Magnification < m_pictureBoxController.FitMagn) {
			return;
		}
		double offsetX = e.NewPoint.X - e.OldPoint.X;
		double offsetY = e.NewPoint.Y - e.OldPoint.Y;
		// Example: DispRect.X 120, ImageRect.X 20 and a 10-point drag give dispRcX 110.
		// PixelSize.Width 4000 over ImageRect.Width 200 gives zoomRate 20, and magnification 2
		// makes it 40. So scrollToX starts at 4400 and is then clamped to the range 0 to
		// ContentSize.Width minus Width.
		double dispRcX = e.DispRect.X - e.ImageRect.X + offsetX;
		double dispRcY = e.DispRect.Y - e.ImageRect.Y + offsetY;
		double zoomRate = m_pictureBoxController.PixelSize.Width / e.ImageRect.Width;
		if( m_pictureBoxController.Magnification > 1.0) {
			zoomRate *= m_pictureBoxController.Magnification;
		}
		var scrollView = m_pictureBoxController.EnclosingScrollView;

		double scrollToX = dispRcX * zoomRate;
		if( scrollToX < 0) {
			scrollToX = 0;
		}
		else if( scrollView.ContentSize.Width < scrollToX + scrollView.Width ) {
			scrollToX = scrollView.ContentSize.Width - scrollView.Width;
		}

		double scrollToY = dispRcY * zoomRate;
		if( scrollToY < 0) {
			scrollToY = 0;
		}
		else if( scrollView.ContentSize.Height < scrollToY + scrollView.Height ) {
			scrollToY = scrollView.ContentSize.Height - scrollView.Height;
		}

		// The scroll runs on the main thread without animation.
		Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(async () => {
					await scrollView.ScrollToAsync( scrollToX, scrollToY, false);
				});
	}

	private void setImageFileInfo(){
		// Enables the colour/mono choice for the JPEG kinds listed and for RAW files whose version
		// is at least 196608.
		if ((m_clGuideParam != null) && m_clGuideParam.FileInfo.FileType == FileIOManager.EmFileType.FIT_RAW && (196608u <= m_clGuideParam.FileInfo.version) || m_clGuideParam.FileInfo.FileType == FileIOManager.EmFileType.FIT_JPEG
		   || m_clGuideParam.FileInfo.FileType == FileIOManager.EmFileType.FIT_JPEG_DATA || m_clGuideParam.FileInfo.FileType == FileIOManager.EmFileType.FIT_JPEG_BUFFER)
		{
			chkPrev.Enabled = true;
		}
		else
		{
			chkPrev.Enabled = false;
		}
	}

	private void updateThumbnail()
    {
		if (m_clGuideParam == null) {
			guideView.ProcessModeEqual = false;
			return;
		}

		UIImage cloneImage = null;

		// Uses the colour navigator image when the choice is disabled or checked, and the mono
		// image otherwise. If the chosen image is null, the current thumbnail is kept.
		if (!chkPrev.Enabled || chkPrev.State)
       {
			if (m_clGuideParam.imageNaviColor != null)
            {
                LanveNorUtility.Log("+++ before call ToNSImage in DispGuideNaviCtrlCtrler updateThumbnail()", _print_log: false);

				cloneImage = NSUtility.ToNSImage (m_clGuideParam.imageNaviColor, m_clGuideParam.FileInfo);

                LanveNorUtility.Log("--- after call ToNSImage in DispGuideNaviCtrlCtrler updateThumbnail()", _print_log: false);
			}
        }
        else
        {
            if (m_clGuideParam.imageNaviMono != null)
            {
                LanveNorUtility.Log("+++ before call ToNSImage in DispGuideNaviCtrlCtrler updateThumbnail()", _print_log: false);

                cloneImage = NSUtility.ToNSImage (m_clGuideParam.imageNaviMono,m_clGuideParam.FileInfo);

                LanveNorUtility.Log("--- after call ToNSImage in DispGuideNaviCtrlCtrler updateThumbnail()", _print_log: false);
            }
        }
        
        if (cloneImage != null)
        {
            if( guideView.Image != null) {
			    guideView.Image.Dispose();
            }
			// The image size is set before the image itself is replaced.
			guideView.SetRcImageSize(new Microsoft.Maui.Graphics.Size(cloneImage.Size.Width, cloneImage.Size.Height));
			guideView.Image = new Microsoft.Maui.Graphics.Platform.PlatformImage( cloneImage );
		}

		cloneImage = null;

		LanveNorUtility.garbageCollect();

		// ProcessModeEqual is true when the choice is disabled, or when the shown preview matches
		// the process mode, and only if a thumbnail exists.
		if (!chkPrev.Enabled || (chkPrev.State && m_clGuideParam.clsAdjustParam.eProcessMode == EProcessMode.COLOR) || (!chkPrev.State && m_clGuideParam.clsAdjustParam.eProcessMode == EProcessMode.MONO))
		{
			if (guideView.Image != null)
            {
				guideView.ProcessModeEqual = true;
            }
		}
		else
		{
			guideView.ProcessModeEqual = false;
		}

	}
}
