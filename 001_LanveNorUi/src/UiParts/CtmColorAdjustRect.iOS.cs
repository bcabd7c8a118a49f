/*
 * Hosts a colour-adjustment pad made of a colour image, a transformable overlay image and a
 * draggable pointer, all inside a scroll content 1.8 times the image size. The scroll offset
 * follows the pointer. Mouse, drag and arrow-key input move the pointer, and ImageProcessingAPIs
 * turns its truncated position into four control positions written through m_ccmdata, after which
 * HandleColorValueChange is raised. UpdateFromGBAMgains works the other way, placing the pointer
 * from m_tstate unless a press is in progress, which m_bWBLocked records. AwakeFromNib must run
 * Initialize before any setter or input handler is used, because they dereference the views it
 * creates.
 */
using System;
using System.Windows.Input;
using Microsoft.Maui.Graphics;
using Common_MAUI;
using ImageProcessingManager_MAUI;
using Microsoft.Maui.Layouts;
using LanveNor.Ui.Control;
using LanveNor.Ui.Common;
using LanveNor.Common;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
namespace LanveNor.Ui.UiParts;

public partial class CtmColorAdjustRect : ScrollView
{
    /// <summary>
    /// Set at the end of each non-release event and cleared on release, so it is true between a
    /// press and its release; while it is true, UpdateFromGBAMgains leaves the pointer where it is.
    /// </summary>
    Boolean m_bWBLocked = false;
    Int32 m_nColorPointImage = 26;  // 26 * 26
    internal event EventHandler HandleColorValueChange;
    internal event EventHandler HandleMouseDownRect;

    /// <summary>
    /// Size of the colour image in layout units; it sizes the scroll content, bounds the pointer's
    /// travel when scrolling, and is the range passed to the colour-coordinate conversions.
    /// </summary>
    private Microsoft.Maui.Graphics.Size m_ColorImageSize;
	private CtmScrollContent m_ScrollContent;
    private AbsoluteLayout m_PointImageLayout;  // layout of images
    private CtmColorPointImage m_PointImageView;    // a image
    private Image m_ColorImage;                 // ColorTV Image
    private Image m_colorBg;                    // color Bg Image

    /// <summary>
    /// The gains last given to UpdateFromGBAMgains, converted to an OSColor.
    /// </summary>
    OSColor m_ColorImagePixel;

    /// <summary>
    /// Cached from the pointer when PointImageView is set; funcMouseDown uses half of it to work
    /// from the pointer's centre, and it stays zero until that setter runs.
    /// </summary>
    private Microsoft.Maui.Graphics.Size PointImageSize;

    private bool IsRunningonMac()
    {
        return DeviceInfo.Platform == DevicePlatform.MacCatalyst;
    }

    public Microsoft.Maui.Graphics.Size ColorImageSize
    {
        set
        {
            m_ColorImageSize = value;
            // The content is made 1.8 times the image so the image can be scrolled around; e.g. a
            // 200 × 150 image gives a 360 × 270 content and a starting offset of (80, 60).
            m_ScrollContent.WidthRequest = m_ColorImageSize.Width * 1.8;
            m_ScrollContent.HeightRequest = m_ColorImageSize.Height * 1.8;

            m_ColorImage.WidthRequest = m_ColorImageSize.Width;
            m_ColorImage.HeightRequest = m_ColorImageSize.Height;

            // Move position to Center
            double posX, posY;
            // 0.4 is (1.8 − 1) / 2, the offset that centres a viewport of the image's own size
            // within the enlarged content.
            posX = m_ColorImageSize.Width * 0.4;
            posY = m_ColorImageSize.Height * 0.4;
            SetScrollPosition(posX, posY);
        }
    }

	/// <summary>
	/// The four setters drive the overlay's rotation, X translation, Y translation and scale;
	/// ResetColImage returns them to 0, 0, 0 and 1.
	/// </summary>
	public double dGreenPosition
	{
		set { m_colorBg.Rotation = value; }
	}

    public double dBluePosition
    {
        set { m_colorBg.TranslationX = value; }
    }

    public double dAmberPosition
    {
        set { m_colorBg.TranslationY = value; }
    }

    public double dMagentaPosition
    {
        set { m_colorBg.Scale = value; }
    }

    public CtmColorPointImage PointImageView
    {
        set
        {
            // Replacing the pointer also refreshes PointImageSize, which funcMouseDown relies on
            // for centring.
            m_PointImageView = value;
            PointImageSize = m_PointImageView.getImageSize;

            moveCenterPointImage();
         }
    }

	public bool Enabled
    {
        set
        {
        }
    }

    /// <summary>
    /// Creates no views; they exist only after AwakeFromNib calls Initialize.
    /// </summary>
    public CtmColorAdjustRect() : base()
	{
	}

    private void OnHandlerChanged(object sender, EventArgs e)
    {
    }
    private void Initialize()
    {
        m_ScrollContent = new CtmScrollContent();
        Content = m_ScrollContent;

        Orientation = ScrollOrientation.Both;   // set scroll orientation horizontal and vertical both

        // color image make
        m_ColorImage = new Image();
        m_ColorImage.Aspect = Aspect.Fill;
        m_ColorImage.Source = ImageSource.FromResource(@"ColorBg.png", typeof(CtmColorAdjustRect).Assembly);
        m_ColorImage.HorizontalOptions = LayoutOptions.Center;
        m_ColorImage.VerticalOptions = LayoutOptions.Center;
        m_ScrollContent.Add(m_ColorImage);

        m_colorBg = new Image();
        m_colorBg.Aspect = Aspect.Fill;
        m_colorBg.Source = ImageSource.FromResource(@"Adjsut_color.png", typeof(CtmColorAdjustRect).Assembly);
        m_colorBg.HorizontalOptions = LayoutOptions.Center;
        m_colorBg.VerticalOptions = LayoutOptions.Center;
        // The overlay is added after the colour image, so it sits above it in the content's child
        // order.
        m_ScrollContent.Childrens().Add(m_colorBg);

        // point image make
        m_PointImageLayout = new AbsoluteLayout();
        m_PointImageView = new CtmColorPointImage();
        m_PointImageLayout.Children.Add(m_PointImageView);
        // The pointer layout is added last, above both images; the pointer is placed inside it by
        // its AbsoluteLayout bounds.
        m_ScrollContent.Add(m_PointImageLayout);

        Background = Color.FromRgb(0, 0, 0);	// set background color to black

        Scrolled += (OnScrolled);

        HandlerChanged += OnHandlerChanged;
    }

    public void OnScrolled(object sender, ScrolledEventArgs evt)
    {
    }

    public void AwakeFromNib()
    {
        // Must run once before the setters or input handlers, which dereference the views created
        // here.
        Initialize();
    }

    protected void Dispose(Boolean disposing)
    {
        if (disposing)
        {
            Scrolled -= (OnScrolled);
        }
    }

    async public void ResetColImage()
    {
        // Clears the overlay's transforms back to the neutral values of the four position setters
        // before the scroll is re-centred.
        m_colorBg.Rotation = 0;
        m_colorBg.TranslationX = 0;
        m_colorBg.TranslationY = 0;
        m_colorBg.Scale = 1;
        
        // move the image center point.
        await Task.Delay(50);   // delay to load color image
        // The same centring offset as the ColorImageSize setter: 0.4 of the image size.
        double posX, posY;
        posX = m_ColorImageSize.Width * 0.4;
        posY = m_ColorImageSize.Height * 0.4;
        SetScrollPosition(posX, posY);
    }

    /// <summary>
    /// Press and drag pass false and release passes true, so only a release clears the press lock
    /// and restores the pointer's normal image.
    /// </summary>
    public new void MouseDown(object sender, MouseEventArgs e) 
    {
        funcMouseDown(e.Location, false);
    }

    public new void MouseUp(object sender, MouseEventArgs e)
    {
        funcMouseDown(e.Location, true);
    }

    public new void MouseDrag(object sender, MouseEventArgs e)
    {
        funcMouseDown(e.Location, false);
    }

    private void funcMouseDown(Point location, Boolean bMouseUp) 
    {
        double orgPosX, orgPosY;
        double RelativeMouseDownPosX, RelativeMouseDownPosY;
        double orgCenterPosX, orgCenterPosY;

	    // get mouse down location
	    RelativeMouseDownPosX = location.X;
	    RelativeMouseDownPosY = location.Y;
	
	    // get point image view location
        PointF pointPosition = m_PointImageView.getPosition;
        // location is treated as an offset from the pointer: the centre is taken and the half size
        // is subtracted again, so the new top-left is the old one plus location. E.g. a pointer at
        // (100, 50) of size 26 with location (10, −4) gives centre (113, 63) and new position
        // (110, 46).
        orgCenterPosX = (double)(pointPosition.X + (PointImageSize.Width / 2.0f));
        orgCenterPosY = (double)(pointPosition.Y + (PointImageSize.Height / 2.0f));
	
	    // move point position
	    orgPosX = orgCenterPosX + RelativeMouseDownPosX - (PointImageSize.Width / 2.0f);
	    orgPosY = orgCenterPosY + RelativeMouseDownPosY - (PointImageSize.Height / 2.0f);
	
	    // The pointer shows its pressed image until the release branch below resets it.
	    m_PointImageView.SetPointImageLocation(orgPosX, orgPosY);
        m_PointImageView.SetPointImageType(CtmColorPointImage.ImageType.Down);

        // move scroll position
        double posX, posY;
        // workingSpace is how far the content can scroll, clamped at 0 when the content fits the
        // viewport; workingPoint is how far the pointer can travel across the image.
        Rect contentSize = new Rect(new Point(0, 0), ContentSize);
        double workingSpaceX = contentSize.Width - Width;
        double workingSpaceY = contentSize.Height - Height;

        double workingPointX = m_ColorImageSize.Width - m_PointImageView.getImageSize.Width;
        double workingPointY = m_ColorImageSize.Height - m_PointImageView.getImageSize.Height;

        if (workingSpaceX < 0)
            workingSpaceX = 0;
        if (workingSpaceY < 0)
            workingSpaceY = 0;

        // The scroll offset is the pointer's fraction of its travel times the scroll range. E.g. a
        // 360-wide content in a 200-wide view gives 160, and a 200-wide image with a 26-wide
        // pointer gives 174, so pointer X 87 scrolls to 80.
        posX = (workingSpaceX * orgPosX) / workingPointX;
        posY = (workingSpaceY * orgPosY) / workingPointY;
        SetScrollPosition(posX, posY);

        // move target point
        if (bMouseUp == true)
        {
            m_PointImageView.SetPointImageType(CtmColorPointImage.ImageType.Normal);
        }

	    // notify the new location
        ChangePointValueFromWinPos((int)orgPosX, (int)orgPosY, bMouseUp, ColorEventType.ADJUST);
    }

    /// <summary>
    /// p0
    /// y7      y3
    /// p2  p6      p4
    ///      
    /// x3  x4 x5 x6  x7 x8 x9
    /// p1
    /// y8      y4
    /// p3  p7      p5
    /// </summary>
    public void EventKeyDownPointChange(NSUtility.enumKeyDirection keyDirection, bool bKeyUp)
    {
        if (m_PointImageView == null)
            return;     // if no point Image

        float orgPosX;
        float orgPosY;

        orgPosX = m_PointImageView.getPosition.X;
        orgPosY = m_PointImageView.getPosition.Y;

        // Each key event moves the pointer by exactly one unit along one axis; a direction the
        // switch does not match leaves it in place but still runs the colour update.
        m_PointImageView.SetPointImageType(CtmColorPointImage.ImageType.Down);
        switch (keyDirection)
        {
            case NSUtility.enumKeyDirection.UP:
                orgPosY += (float)(-1);
                break;
            case NSUtility.enumKeyDirection.DOWN:
                orgPosY += (float)(1);
                break;
            case NSUtility.enumKeyDirection.LEFT:
                orgPosX += (float)(-1);
                break;
            case NSUtility.enumKeyDirection.Right: 
                orgPosX += (float)(1);
                break;
        }

        m_PointImageView.SetPointImageLocation(orgPosX, orgPosY);
        // Key up restores the normal image, the same as mouse up in funcMouseDown.
        if (bKeyUp == true)
        {
            m_PointImageView.SetPointImageType(CtmColorPointImage.ImageType.Normal);
        }
        ChangePointValueFromWinPos((int)orgPosX, (int)orgPosY, bKeyUp, ColorEventType.ADJUST);
    }

    private void MousePosToColorPosMac(ref double posInImageX, ref double posInImageY, Rect visibleRect)
    {
        // Only X changes, by the 2-unit margin; Y is returned as given.
        double imageWinWidth = m_ColorImageSize.Width;
        double imageWinHeight = m_ColorImageSize.Height;

        // distance between scrollrect and image view
        // but, if no scroll, there the margin is 2 pixel so,
        // we have to compensate this.
        posInImageX -= 2;
    }

    /// <summary>
    /// calculate point Image Position from color position
    /// posInImageX => x, posInImageY => y
    /// </summary>
    /// <param name="posInImageX"></param>
    /// <param name="posInImageY"></param>
    public void ColorPosToImagePointPosMac(ref double posInImageX, ref double posInImageY, Rect visibleRect)
    {
        // Same X-only adjustment as MousePosToColorPosMac; UpdateFromGBAMgains uses it to turn a
        // colour coordinate into the pointer's centre.
        double imageWinWidth = m_ColorImageSize.Width;
        double imageWinHeight = m_ColorImageSize.Height;

        // distance between scrollrect and image view
        // but, if no scroll, there the margin is 2 pixel so,
        // we have to compensate this.
        posInImageX -= 2;
    }

    // <summary>
    // Caculate color position from point image position
    //  imageWinPoint => Color Position in WinPos
    // </summary>
    public void ImagePointToColorPosMac(ref double posInImageWinX, ref double posInImageWinY, Rect visibleRect)
    {
        // Applies the same 2-unit X-only adjustment as the two helpers above.
        double imageWinWidth = m_ColorImageSize.Width;
        double imageWinHeight = m_ColorImageSize.Height;

        // distance between scrollrect and image view
        // but, if no scroll, there the margin is 2 pixel so,
        // we have to compensate this.
        posInImageWinX -= 2;
    }

    /// <summary>
    /// ADJUST clears m_bWBLocked at the start of ChangePointValueFromWinPos; UPDATE keeps it, which
    /// lets the Mac branch re-derive the point from the stored control positions.
    /// </summary>
    private enum ColorEventType
    {
        ADJUST,
        UPDATE
    }

    /// <summary>
    /// The pipeline for every pointer move: the point becomes control positions sent through
    /// setCcmData, gains are taken from m_tstate, the pointer is re-placed on Mac, and listeners
    /// are told unless the current event came from the touchpad.
    /// </summary>
    private void ChangePointValueFromWinPos(Int32 pointX, Int32 pointY, Boolean bMouseKeyUp, ColorEventType colorEventType)
	{
        /* Sorry, this function resources are not CGPoint!
         * so, CGPoint -> Int32 pointX Int32 pointY
         * and nOrgPointImageX and nOrgPointImageY
      */
        // update rgb value
        ChangePointToGBAM(pointX, pointY);

        FColorFloat tInPixel;
        ImageProcessingAPIs.colorTempMinToRGBgains(ref m_tstate, out tInPixel);

        if (colorEventType != ColorEventType.UPDATE)
        {
            m_bWBLocked = false;
        }
        EventHeader tCurrentEventHeader;
        CtmKeyboardUI_MAUI.GetCurrentEventHeader(out tCurrentEventHeader);

        // With ADJUST the lock was just cleared, so the pointer's own position is used; with
        // UPDATE while locked, the point is recomputed from the stored control positions instead.
        if (IsRunningonMac())
        {
            if (m_bWBLocked == true)
            {
                // change Point
                ChangeGBAMToCoordinate(ref pointX, ref pointY);
            }
            else
            {
                pointX = (int)m_PointImageView.getPosition.X;
                pointY = (int)m_PointImageView.getPosition.Y;
            }
            updatePointOnMac(pointX, pointY, colorEventType);
        }

        // Both branches notify in the same way; they differ only in the lock, which is released on
        // mouse or key up and held otherwise.
        if (bMouseKeyUp == true)    // mouse Key Up then, send a event
        {
            // if ColorTemp's event then bypass.
            if (tCurrentEventHeader.type != Gen.TULIP_ANDROMEDA_EVENT_TYPE_TOUCHPAD)
            {
                // updating m_tstate
                HandleColorValueChange?.Invoke(new object(), new EventArgs());
            }
            m_bWBLocked = false;
        }
        else    // mouse down drag then, only GBAM update
        {
            if (tCurrentEventHeader.type != Gen.TULIP_ANDROMEDA_EVENT_TYPE_TOUCHPAD)
            {
                HandleColorValueChange?.Invoke(new object(), new EventArgs());
            }
            m_bWBLocked = true;
        }
    }

    /// <summary>
    /// The pointer position comes from m_tstate through getMinTemp, scaled to the image size, not
    /// from RGBgains, which only feeds m_ColorImagePixel.
    /// </summary>
    public void UpdateFromGBAMgains(FColorFloat RGBgains, Boolean bNotify2Parent = true)
    {
        UInt32 nColorTempPointX,nColorTempPointY;
        OSColor tRGBgainPixel = ImageProcessingAPIs.convertRGBgainsToOSColor(ref RGBgains);
        ImageProcessingAPIs.getMinTemp(out nColorTempPointX, out nColorTempPointY, ref m_tstate,
            (UInt32)(m_ColorImageSize.Width), (UInt32)(m_ColorImageSize.Height));
        if (m_bWBLocked == false)
        {
            // calc coordinate
            double dColorTempPointX = nColorTempPointX;
            double dColorTempPointY = nColorTempPointY;
            ColorPosToImagePointPosMac(ref dColorTempPointX, ref dColorTempPointY, new Rect(0, 0, 0, 0));

            // point image position control
            Microsoft.Maui.Graphics.Rect frame = m_PointImageView.Frame;
            Size pointImageSize = m_PointImageView.getImageSize;

            // The pointer is centred on the converted point. E.g. getMinTemp (120, 80), with X
            // reduced by 2 to 118 and a 26 × 26 pointer, gives a frame origin of (105, 67), and
            // the current frame size is kept.
            frame.X = dColorTempPointX - pointImageSize.Width / 2;
            frame.Y = dColorTempPointY - pointImageSize.Height / 2;

            AbsoluteLayout.SetLayoutBounds(m_PointImageView, frame);
        }

        // reset adjust
        if (bNotify2Parent == true)
        {
            // Raised whenever bNotify2Parent is true, even while the lock kept the pointer still.
            HandleColorValueChange?.Invoke(new object(), new EventArgs());
        }

        m_ColorImagePixel = tRGBgainPixel;
    }

    /// <summary>
    /// Re-places the pointer only for ADJUST events: it goes to the given position passed through
    /// MousePosToColorPosMac and shows its normal image.
    /// </summary>
    private void updatePointOnMac(float orgPointX, float orgPointY, ColorEventType colorEventType) 
    {
        // calc coordinate
        double dPointX = orgPointX;
        double dPointY = orgPointY;
        MousePosToColorPosMac(ref dPointX, ref dPointY, new Rect(0, 0, 0, 0));

        if (colorEventType == ColorEventType.ADJUST)
        {
            // point image position control
            m_PointImageView.SetPointImageLocation(dPointX, dPointY);
            m_PointImageView.SetPointImageType(CtmColorPointImage.ImageType.Normal);
        }
    }

    private void ChangePointToGBAM(int pointX, int pointY)
	{
        Rect rectBkgdColor;
        // The full image rectangle; its width and height, each reduced by 1, bound the coordinate
        // lookup below.
        rectBkgdColor = new Rect(0, 0, m_ColorImageSize.Width, m_ColorImageSize.Height);

        byte[] uBufferRGB = new byte[3];
		double dR, dG;
		float fR, fG;

        /* colorTempTunningGetRGBGainwithCoordinate parameter point Not Image Point 
         * this Point is Point from bitmap start position
         *     (0,0) ---- x
         *      |
         *      |
         *      y 
         */
        bool bSuccessColorElapse;
        // The point is shifted by +1 and the size by −1 on each axis; e.g. point (0, 0) on a 200 ×
        // 150 image is looked up as (1, 1) within 199 × 149.
        ImageProcessingAPIs.colorTempTunningGetRGBGainwithCoordinate(
         out uBufferRGB[0],
         out uBufferRGB[1],
          out uBufferRGB[2],
          out dR, out dG, out bSuccessColorElapse,
          (uint)(pointX)+1, (uint)(pointY)+1,
          ref m_tstate,
          (uint)(rectBkgdColor.Width)-1, (uint)(rectBkgdColor.Height)-1);

        fR = (float)dR;
		fG = (float)dG;

        float nGreenPosition, nBluePosition, nAmberPosition, nMagentaPosition;
        // G then R go in, in that order, and four control positions come out.
        ImageProcessingAPIs.convertColorTUNERtoControlPosition(fG, fR, out nGreenPosition, out nBluePosition, out nAmberPosition, out nMagentaPosition);

        m_ccmdata.dataWrite.fGreenPosition = nGreenPosition;
        m_ccmdata.dataWrite.fBluePosition = nBluePosition;
        m_ccmdata.dataWrite.fAmberPosition = nAmberPosition;
        m_ccmdata.dataWrite.fMagentaPosition = nMagentaPosition;
        // The positions are stored in m_ccmdata first so that ChangeGBAMToCoordinate can read them
        // back, and are then sent with setCcmData.
        ImageProcessingAPIs.setCcmData(ref m_ccmdata);
    }

    private void ChangeGBAMToCoordinate(ref int pointX, ref int pointY) 
    {
        // The inverse of ChangePointToGBAM: the stored positions give G and R, which give a point
        // on the image; unlike the forward path, the full image size is passed with no one-pixel
        // offsets.
        float fGreenPosition, fBluePosition, fAmberPosition, fMagentaPosition;
        float fG, fR;

        fGreenPosition = m_ccmdata.dataWrite.fGreenPosition;
        fBluePosition = m_ccmdata.dataWrite.fBluePosition;
        fAmberPosition = m_ccmdata.dataWrite.fAmberPosition;
        fMagentaPosition = m_ccmdata.dataWrite.fMagentaPosition;

        ImageProcessingAPIs.convertControlPositiontoColorTUNER(fGreenPosition, fBluePosition, fAmberPosition, fMagentaPosition, out fG, out fR);

        byte[] uBufferRGB = new byte[3];
        UInt32 nImageX, nImageY;
        bool bSuccessColorElapse;
        ImageProcessingAPIs.colorTempTunningGetRGBGain(
            out uBufferRGB[0],
            out uBufferRGB[1],
            out uBufferRGB[2],
         (double)fR, (double)fG, out nImageX, out nImageY, out bSuccessColorElapse,
         ref m_tstate, (uint)(m_ColorImageSize.Width),
         (uint)(m_ColorImageSize.Height));

        /* colorTempTunningGetRGBGainwithCoordinate parameter point Not Image Point 
         * this Point is Point from bitmap start position
         *     (0,0) ---- x
         *      |
         *      |
         *      y
         */
        pointX = (int)nImageX;
        pointY = (int)nImageY;
    }
}
