/*
 * Drives the navigation panel that shows a small preview of the current image beside the main
 * picture box and keeps the two views in step. The GuideParam setter takes the per-image state. It
 * syncs the colour/mono checkbox and the loupe-lock button to that state, then rebuilds the
 * thumbnail and the loupe-lock frame. Rect updates from the picture box controller are passed on
 * to the guide view. Drags in the guide view are turned back into scroll positions of the picture
 * box. The checkbox writes bColorPrev back into the shared guide parameters, and the loupe-lock
 * button toggles bLoupeLockMode and notifies the active review window.
 */
using System;
using System.Drawing;
using Foundation;
using AppKit;
using CoreGraphics;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Guide;


namespace LanveNor.Ui.Control
{
	[Register ("DispGuideNaviCtrlController")]
    public class DispGuideNaviCtrlController : NSViewController
    {
		private CtmPictureBoxController m_pictureBoxController = null;
		private LanveNor.Ui.Guide.GuideParamBase m_clGuideParam = null;

		[Outlet]
		private CtmButton btnLoupeLock { get; set; }

		[Outlet]
		private NSButton chkPrev { get; set; }

		[Outlet]
		private DispGuideNaviImageView guideView { get; set; }

		/// <summary>
		/// Disposes and clears each outlet. Dispose calls this last, after it has removed the
		/// handlers attached to these outlets.
		/// </summary>
		private void ReleaseDesignerOutlets ()
		{
			if (btnLoupeLock != null) {
				btnLoupeLock.Dispose ();
				btnLoupeLock = null;
			}
			if (chkPrev != null) {
				chkPrev.Dispose ();
				chkPrev = null;
			}
			if (guideView != null) {
				guideView.Dispose ();
				guideView = null;
			}
		}

		// ----------------------------------------------------------------------
		//	constructor
		// ----------------------------------------------------------------------
		public DispGuideNaviCtrlController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		[Export ("initWithCoder:")]
		public DispGuideNaviCtrlController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		public DispGuideNaviCtrlController () : base ("DispGuideNaviCtrl", NSBundle.MainBundle)
		{
			Initialize ();
		}

		private void Initialize ()
		{
		}

		 // ----------------------------------------------------------------------
        //	property
        // ----------------------------------------------------------------------
		public new DispGuideNaviCtrl View {
			get { return (DispGuideNaviCtrl)base.View; }
		}

		public bool thumbnailCallback() {
			return false;
		}

		/// <summary>
		/// Setter only. The handler is removed from the old controller before the new one is
		/// stored, so a swap never leaves HandleDispRectChanged attached to two controllers.
		/// Removing with a new delegate instance works because C# delegates compare by target and
		/// method.
		/// </summary>
		public CtmPictureBoxController PictureBoxController {
			set {
				if(m_pictureBoxController != null) m_pictureBoxController.DispRectUpdated -= new DispRectUpdatedEventHandler(HandleDispRectChanged);
				m_pictureBoxController = value;
				if(m_pictureBoxController != null) m_pictureBoxController.DispRectUpdated += new DispRectUpdatedEventHandler(HandleDispRectChanged);
			}
		}
		public LanveNor.Ui.Guide.GuideParamBase GuideParam {
			set {
				// When the incoming parameters carry no orgImage, the old thumbnail is released
				// here, before the new state is applied.
				if(value != null){
					// 仕様によるとdisposeは不要かもしれないが(advance/recedeではinvalidate()が必要になるため逆にNG)一応
					// リセットしない限りはふつうRgb->Mono, Rgb->Rgb, Mono->Mono2回目以降はNOT NULL
					if(value.orgImage == null ){
						if(guideView.Image != null){
							guideView.Image.Dispose();
							guideView.Image = null;
						}
					}
				}
				// Must be assigned before the steps below, because setImageFileInfo,
				// updateThumbnail and LoupeLockRc all read m_clGuideParam.
				m_clGuideParam = value;
				
				// True whenever the checkbox state differs from bColorPrev: bColorPrev is true
				// while the checkbox is Off, or false while it is On. The simulated click flips
				// the checkbox and runs HandleStateChanged, which writes the state back to
				// bColorPrev and rebuilds the thumbnail.
				if( m_clGuideParam.bColorPrev && chkPrev.State != NSCellStateValue.On || !m_clGuideParam.bColorPrev == (chkPrev.State == NSCellStateValue.On) ) {
					this.chkPrev.PerformClick (this);
				}

				this.btnLoupeLock.State = m_clGuideParam.bLoupeLockMode ? NSCellStateValue.On : NSCellStateValue.Off;
				// Loupe lock can only be used in loupe mode, and only while no picker adjustment
				// is active.
				this.btnLoupeLock.Enabled = m_clGuideParam.bLoupeMode && m_clGuideParam.ePickerMode == E_SELF_ADJ.E_SELF_ADJ_NONE;

				// setImageFileInfo runs first because updateThumbnail chooses between the colour
				// and mono images based on chkPrev.Enabled.
				setImageFileInfo();
				updateThumbnail();
				
				this.LoupeLockRc = new CGRect( value.rcLoupeLock.X, value.rcLoupeLock.Y, value.rcLoupeLock.Width, value.rcLoupeLock.Height );
			}
		}

		public bool bInitRcDisp {
			set {
				this.guideView.bInitRcDisp = value;
			}
		}

		//----------------------------------------------------------------------
		//	Override
		//----------------------------------------------------------------------
		public override void AwakeFromNib() {
			base.AwakeFromNib ();

			AppDelegate app = (AppDelegate)NSApplication.SharedApplication.Delegate;
			
			app.SetupButtonImage(btnLoupeLock, "Lopelock_Stay.png", "Lopelock_Rollover.png", "Lopelock_OnStay.png","Lopelock_non_active.png");
			app.SetupButtonImageOn(btnLoupeLock, "Lopelock_OnStay.png","Lopelock_OnRollover.png","Lopelock_Stay.png");

			// Events are wired here, once the nib outlets exist. Dispose removes the same three
			// handlers.
			this.guideView.DispRectDragged += new DispRectDraggedEventHandler(HandleDispRectDragged);
			this.btnLoupeLock.Activated += new EventHandler(HandleActivated);
			this.chkPrev.Activated += new EventHandler(HandleStateChanged);
			// The preview starts in colour. A later GuideParam set clicks the checkbox to match
			// bColorPrev.
			this.chkPrev.State = NSCellStateValue.On;
			
			
			NSUtility.SetupResourceTxt( this.View.Subviews );
		}
		/// <summary>
		/// The handlers are removed before ReleaseDesignerOutlets nulls the outlets they are
		/// attached to. The picture box subscription is dropped so that controller no longer calls
		/// into this one.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			this.guideView.DispRectDragged -= new DispRectDraggedEventHandler(HandleDispRectDragged);
			this.btnLoupeLock.Activated -= new EventHandler(HandleActivated);
			this.chkPrev.Activated -= new EventHandler(HandleStateChanged);
			if( this.m_pictureBoxController != null ) {
				this.m_pictureBoxController.DispRectUpdated -= new DispRectUpdatedEventHandler(HandleDispRectChanged);
				this.m_pictureBoxController = null;
			}

			if( this.guideView.Image != null ) {
				this.guideView.Image.Dispose();
			this.guideView.Image = null;
			}
	
			this.View.Dispose();
			
			this.ReleaseDesignerOutlets();
			base.Dispose (disposing);
		}

		//----------------------------------------------------------------------
		//	Listener
		//----------------------------------------------------------------------
		void HandleActivated (object sender, EventArgs e) {
			// Toggles the stored flag instead of reading the button state, so the flag and the
			// button's On/Off state must start in sync; the GuideParam setter sets the button from
			// the flag.
			this.m_clGuideParam.bLoupeLockMode = !this.m_clGuideParam.bLoupeLockMode;
			((AppDelegate)NSApplication.SharedApplication.Delegate).GetActiveReveiwWindow().HandleLoupeLockModeChanged(sender, e);
		}
		
		void HandleStateChanged(object sender, EventArgs e) {
			NSButton btn = (NSButton) sender;
			this.m_clGuideParam.bColorPrev = btn.State == NSCellStateValue.On;
			updateThumbnail();
		}

		/// <summary>
        /// 画像描画用枠が変更された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void HandleDispRectChanged(object sender, DispRectUpdatedEventArgs e) {
			// Updates are ignored while there is no thumbnail. The sender must be a
			// CtmPictureBoxController, because its PixelSize is passed on.
			if(this.guideView.Image != null) {
				CtmPictureBoxController picCtrl = sender as CtmPictureBoxController;
				if(picCtrl != null)
					this.guideView.UpdateDisplay( e.Size, e.DispRect, picCtrl.PixelSize );
			}
		}

		//----------------------------------------------------------------------
		//	Private
		//----------------------------------------------------------------------
		private CGRect LoupeLockRc {
			// Write-only. The guide view fits the frame against the shot image size taken from the
			// current guide parameters.
			set {
				CGSize sizeImage = m_clGuideParam.sizeImageShoot;
				this.guideView.UpdateLoupeLockRc( sizeImage, value );
			}
		}

		/// <summary>
		/// Converts a drag in the thumbnail into a scroll of the picture box. Example: DispRect.X
		/// 130, ImageRect.X 100 and a drag of +5 give an origin of 35 in thumbnail units. With
		/// PixelSize.Width 4000 and ImageRect.Width 200 the scale is 20, so the view scrolls to x
		/// 700. Drags are ignored while the loupe lock is active.
		/// </summary>
		void HandleDispRectDragged( object sender, DispRectDraggedEventArgs e ) {
			if( this.m_pictureBoxController.LoupeLockActive == true ) return;
			
			nfloat rOriX = e.NewPoint.X - e.OldPoint.X;
			nfloat rOriY = e.NewPoint.Y - e.OldPoint.Y;

			nfloat rRctOriX = e.DispRect.X - e.ImageRect.X + rOriX;
			nfloat rRctOriY = e.DispRect.Y - e.ImageRect.Y + rOriY;
			nfloat rRange = this.m_pictureBoxController.PixelSize.Width / e.ImageRect.Width;
			m_pictureBoxController.View.ScrollPoint(new CGPoint(rRctOriX*rRange,rRctOriY*rRange));
		}
		
		//----------------------------------------------------------------------
		//	Update UI
		//----------------------------------------------------------------------
		private void setImageFileInfo() {
			// The checkbox is enabled only for JPEG files, or for X3F files whose version is at
			// least 0x00030000. Every other case, including missing parameters, disables it.
			if( m_clGuideParam != null ) {
				if( m_clGuideParam.FileInfo.FileType == EmFileType.FILE_X3F || m_clGuideParam.FileInfo.FileType == EmFileType.FILE_JPEG ) {
					if( (0x00030000u <= m_clGuideParam.FileInfo.version) || m_clGuideParam.FileInfo.FileType == EmFileType.FILE_JPEG ) {
						this.chkPrev.Enabled = true;
						return;
					}
				}
			}
			this.chkPrev.Enabled = false;
		}
		
		private void updateThumbnail() {
			if( this.m_clGuideParam == null ) {
				this.guideView.ProcessModeEqual = false;
				return;
			}
			
			NSImage nswCurrent = null;
			// A disabled checkbox always selects the colour navigation image. Otherwise On selects
			// colour and Off selects mono.
			if( ! this.chkPrev.Enabled || this.chkPrev.State == NSCellStateValue.On ) {
				if (this.m_clGuideParam.imageNaviColor != null) {
					LanveNor.Common.LanveNorUtility.Log("+++ before call ToNSImage in DispGuideNaviCtrlCtrler updateThumbnail()", false);
					nswCurrent = NSUtility.ToNSImage(this.m_clGuideParam.imageNaviColor, this.m_clGuideParam.FileInfo);
					LanveNor.Common.LanveNorUtility.Log("--- after call ToNSImage in DispGuideNaviCtrlCtrler updateThumbnail()", false);
				}
			} else {
				if (this.m_clGuideParam.imageNaviMono != null) {
					LanveNor.Common.LanveNorUtility.Log("+++ before call ToNSImage in DispGuideNaviCtrlCtrler updateThumbnail()", false);
					nswCurrent = NSUtility.ToNSImage(this.m_clGuideParam.imageNaviMono, m_clGuideParam.FileInfo);
					LanveNor.Common.LanveNorUtility.Log("--- after call ToNSImage in DispGuideNaviCtrlCtrler updateThumbnail()", false);
				}
			}

			// If the chosen source is null, the current image stays. Otherwise the old image is
			// disposed, and the view's image size is set before the new image is assigned.
			if(nswCurrent!=null){
				if(this.guideView.Image != null){
					this.guideView.Image.Dispose();
				}
				this.guideView.SetRcImageSize(nswCurrent.Size);
				this.guideView.Image = nswCurrent;
			}
			nswCurrent = null;

			LanveNorUtility.garbageCollect();
			
			// ProcessModeEqual becomes true only when an image exists and either the checkbox is
			// disabled or the shown preview matches the adjustment's process mode. If the match
			// holds but there is no image, the flag keeps its previous value.
			if( !this.chkPrev.Enabled ||
				(this.chkPrev.State == NSCellStateValue.On && this.m_clGuideParam.clsAdjustParam.eProcessMode == EProcessMode.ColorMode) ||
				(this.chkPrev.State != NSCellStateValue.On && this.m_clGuideParam.clsAdjustParam.eProcessMode == EProcessMode.MonochromMode)
			) {
				// Navi側のModeがThumbnailModeと等しい時だけインピーダンスをマッチングしたイメージを送る
				if(this.guideView.Image!=null ){
					this.guideView.ProcessModeEqual = true;
					return;
				}
			} else {
				this.guideView.ProcessModeEqual = false;
			}
			
		}
		
    }
}
