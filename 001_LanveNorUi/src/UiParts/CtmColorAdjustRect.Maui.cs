/*
 * Tracks a color-balance point on a 512 by 500 pad, turning pointer, arrow-key and gain input into
 * a marker position on the attached CtmColorPointImage and into green and amber step values. A
 * press goes through funcMouseDown, which shifts the location with MousePosToColorPosMac and hands
 * it to updatePointOnMac. updatePointOnMac places the marker and rewrites the steps through
 * ChangePointToGBAM. Arrow keys change the steps directly and raise HandleColorValueChange.
 * UpdateFromGBAMgains derives a marker position from RGB gains. The pointer and gain paths do
 * nothing to the marker until one is assigned through PointImageView.
 */
using System.Diagnostics;
using Common_MAUI.PreferenceData;
using Common_MAUI.UiUtility;
using Microsoft.Maui.Controls;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Control.Base;
using LanveNor.Ui.Control.Utility;
using LanveNor.Ui.UiParts.iOS;
using CommonKit = LanveNor.Common.CommonKit;
using enumKeyDirection = LanveNor.Ui.Control.NSUtility.enumKeyDirection;

namespace LanveNor.Ui.UiParts;
using Font = Microsoft.Maui.Font;
using Point = Microsoft.Maui.Graphics.Point;
public class CtmColorAdjustRect : ScrollView
{
    private const int MOVEWIDH = 500; /*  The width of Color Plane Image   */
    private const int POINTIMAGEWIDH = 20; /*  The width of point Image   */
    private const int POINTIMAGEHEIGHT = 20; /*  The height of point Image'   */

    /// <summary>
    /// Pad size used by the conversions below. The pad center is (ColRectW / 2, ColRectH / 2) =
    /// (256, 250), and one arrow-key step is ColRectW / 64 = 8.
    /// </summary>
    private int ColRectW = 512;
    private int ColRectH = 500;

    /// <summary>
    /// Last pointer location recorded by funcMouseDown. EventKeyDownPointChange replays it on
    /// key-down, so it is (0, 0) until the first click.
    /// </summary>
    private double m_PosX, m_PosY;
    private int m_MouseDownX, m_MouseDownY;
    /// <summary>
    /// Downstream only Up versus not-Up matters, because ChangePointValueFromWinPos picks the
    /// button code from it; Previous marks the initial centering call.
    /// </summary>
    enum ColorEventType { Previous, Move, Up };

    private string imageFileName;

    /// <summary>
    /// The constructor seeds both events with empty delegates, so they are raised without a null
    /// check.
    /// </summary>
    internal event EventHandler HandleColorValueChange;
    internal event EventHandler HandleMouseDownRect;

    /// <summary>
    /// Assigning the marker immediately centers it on _ColorImageSize, so set ColorImageSize first;
    /// with the default zero size the marker goes to (0, 0).
    /// </summary>
    public CtmColorPointImage PointImageView
    {
        set
        {
            m_point = value;
            updatePointOnMac(-1, -1, ColorEventType.Previous);
        }
    }

    /// <summary>
    /// Only shows or hides the marker, and does nothing before a marker is assigned; pointer and
    /// key handling still run while it is hidden.
    /// </summary>
    public bool Enabled
    {
        set
        {
            if (m_point != null)
                m_point.IsVisible = value;
        }
    }
    CtmColorPointImage? m_point;


    Microsoft.Maui.Graphics.Size _ColorImageSize;
    public Size ColorImageSize
    {
        set
        {
            _ColorImageSize = new Size(value.Width, value.Height);
        }
    }

    /// <summary>
    /// ChangePointToGBAM overwrites _GreenPosition and _AmberPosition on every marker move, and the
    /// arrow keys change them too. The signs of _BluePosition and _AmberPosition choose the side of
    /// center in UpdateFromGBAMgains.
    /// </summary>
    int _GreenPosition; //byte
    public double dGreenPosition
    {
        // Scales the incoming value by 512 / 64 = 8 and truncates toward zero, e.g. 2.5 becomes 20
        // and -1.3 becomes -10; the other three setters work the same way.
        set { _GreenPosition = (int)(value * ColRectW / 64); }
    }

    int _BluePosition;
    public double dBluePosition
    {
        set { _BluePosition = (int)(value * ColRectW / 64); }
    }

    int _AmberPosition;
    public double dAmberPosition
    {
        set { _AmberPosition = (int)(value * ColRectW / 64); }
    }

    int _MagentaPosition;
    public double dMagentaPosition
    {
        set { _MagentaPosition = (int)(value * ColRectW / 64); }
    }



    public CtmColorAdjustRect()
    {
        imageFileName = "wb_gbam_under_color.png";  // bg_gam_bm.png
        HandleColorValueChange = delegate { };
        HandleMouseDownRect = delegate { };

        HandlerChanged += OnHandlerChanged;
        Scrolled += OnScrolled;
    }
    /// <summary>
    /// Acts only when a handler is attached. It asks the underlying UIKit view to redraw and calls
    /// Initialize; a platform view that is not a UIView skips the redraw.
    /// </summary>
    void OnHandlerChanged(object sender, EventArgs e)
    {
        if (Handler != null)
        {
            (Handler.PlatformView as UIKit.UIView)?.SetNeedsDisplay();
            Initialize();
        }
    }
    void Initialize()
    {

    }
    //
    public void OnScrolled(object? sender, ScrolledEventArgs evt)
    {
        // Copies the scroll offset into the marker's translation, e.g. scrolling to (0, 40) sets
        // TranslationY to 40; without a marker only the log line runs.
        var x = evt.ScrollX;
        var y = evt.ScrollY;
        Debug.WriteLine($"OnScrolled: {x},{y}");
        if (m_point != null)
        {
            m_point.TranslationX = x;
            m_point.TranslationY = y;
        }
    }

    #region OBJC_CAMERA
    #region AwakeFromNib

    /// <summary>
    /// Reassigning the events here drops every handler subscribed before the call, so it has to run
    /// before anyone subscribes.
    /// </summary>
    public void AwakeFromNib()
    {
        imageFileName = "wb_gbam_under_color.png";  // bg_gam_bm.png

        HandleColorValueChange = delegate
        {

        };
        HandleMouseDownRect = delegate
        {

        };
    }
    #endregion// #region AwakeFromNib

    #region zAutoConservative
    protected void Dispose(bool disposing)
    {
    }
    #endregion// #region zAutoConservative

    #endregion// #region OBJC_CAMERA
    public void ResetColImage()
    {

    }
    #region S1C_PhotoPro
    #region user event
    /// <summary>
    /// Routes a press through funcMouseDown. MouseUp and MouseDrag are empty, so only the press
    /// moves the marker.
    /// </summary>
    public void MouseDown(object sender, MouseEventArgs e)
    {
        Debug.WriteLine($"CtmColorAdjustRect MouseDown");
        Point p = e.Location;
        funcMouseDown(p, false);
    }

    public void MouseUp(object sender, MouseEventArgs e)
    {
    }

    public void MouseDrag(object sender, MouseEventArgs e)
    {
    }
    #endregion

    #region private function
    /// <summary>
    /// Does nothing without a marker. The location is truncated to whole points and stored in
    /// m_PosX/m_PosY and m_MouseDownX/m_MouseDownY before conversion. Both branches place the
    /// marker with the Up type, so bMouseUp does not change the outcome.
    /// </summary>
    void funcMouseDown(Point location, bool bMouseUp)
    {
        if (m_point != null)
        {
            double pX, pY;

            m_PosY = location.Y;
            m_PosX = location.X;

            pX = (int)m_PosX;
            pY = (int)m_PosY;

            m_MouseDownX = (int)pX;
            m_MouseDownY = (int)pY;

            ColorEventType colorEventType = ColorEventType.Up;

            // Besides shifting the position, this runs ChangePointValueFromWinPos on the raw
            // location, which may move the cursor and send a button event to the marker's window.
            MousePosToColorPosMac(ref pX, ref pY, Bounds);

            if (bMouseUp)
            {
                updatePointOnMac((float)pX, (float)pY, colorEventType);
            }
            else
            {
                updatePointOnMac((float)pX, (float)pY, colorEventType);
            }
        }
    }
    #endregion

    #region Public function
    /// <summary>
    /// On key-up the stored steps change without moving the marker: right/left change green,
    /// up/down change amber, then HandleColorValueChange fires, even for a key that changed
    /// nothing. On key-down the last click position is replayed through funcMouseDown.
    /// </summary>
    public void EventKeyDownPointChange(enumKeyDirection keyDirection, bool bKeyUp)
    {
        int pX, pY;
        pX = (int)m_PosX;
        pY = (int)m_PosY;
        ColorEventType colorEventType = ColorEventType.Up;

        if (bKeyUp)
        {
            if (keyDirection == enumKeyDirection.enumKeyDirectionRIGHT)
            {
                // Each step is 8 and the value stays within -512..512, e.g. 508 + 8 is capped at
                // 512.
                _GreenPosition = Math.Min(_GreenPosition + ColRectW / 64, ColRectW);
            }
            else if (keyDirection == enumKeyDirection.enumKeyDirectionLEFT)
            {
                _GreenPosition = Math.Max(_GreenPosition - ColRectW / 64, -ColRectW);
            }
            else if (keyDirection == enumKeyDirection.enumKeyDirectionUP)
            {
                _AmberPosition = Math.Min(_AmberPosition + ColRectW / 64, ColRectW);
            }
            else if (keyDirection == enumKeyDirection.enumKeyDirectionDOWN)
            {
                _AmberPosition = Math.Max(_AmberPosition - ColRectW / 64, -ColRectW);
            }
            HandleColorValueChange(this, EventArgs.Empty);
            return;
        }

        funcMouseDown(new Point((float)pX, (float)pY), false);
    }
    #endregion

    #region Color value update
    /// <summary>
    /// Moves the point 35 left and 35 down and floors negatives at 0, e.g. (20, 100) becomes (0,
    /// 135); the magnifier is fixed at 1.
    /// </summary>
    void MousePosToColorPosMac(ref double posInImageX, ref double posInImageY, Rect visibleRect)
    {
        int pX, pY;
        ChangePointValueFromWinPos((int)posInImageX, (int)posInImageY, false, ColorEventType.Move);

        pX = (int)posInImageX;
        pY = (int)posInImageY;

        double magnigier = 1.0;
        // change Meter pos to Color pos
        {
            pX = pX - 35; pY = pY + 35;
            pX = pX < 0 ? 0 : pX;
            pY = pY < 0 ? 0 : pY;

            posInImageX = (pX / magnigier);
            posInImageY = (pY / magnigier);
        }
    }
    //
    public void ColorPosToImagePointPosMac(ref double posInImageX, ref double posInImageY, Rect visibleRect)
    {
        // After clamping, x gains 35 minus half the marker width and y loses 35 minus half the
        // marker height. For example, x = 5 in a 400-wide rect is clamped to 22 and becomes 47,
        // and y = 100 becomes 75.
        double magnigier;
        int pX, pY;
        int pointCenterH = 10;
        int pointCenterV = 10;

        pointCenterH = POINTIMAGEWIDH / 2;
        pointCenterV = POINTIMAGEHEIGHT / 2;
        double iW = visibleRect.Width;
        double iH = visibleRect.Height;
        magnigier = 1.0;
        // change Color pos to Meter pos
        if (magnigier == 1)
        {
            pX = (int)posInImageX;
            pY = (int)posInImageY;

            // The minimum is 9 when the visible rect is wider (or taller) than 521; otherwise it
            // is 22 for x and 8 for y.
            if (iW > 512 + 9) pX = pX < 9 ? 9 : pX;
            else pX = pX < 22 ? 22 : pX;

            if (iH > 512 + 9) pY = pY < 9 ? 9 : pY;
            else pY = pY < 8 ? 8 : pY;


            posInImageX = (pX + 35 - pointCenterH) * magnigier;
            posInImageY = (pY + pointCenterV - 35) * magnigier;
            // Converts copies, so the stored green/amber steps are not overwritten with pad coordinates.
            int pointX = _GreenPosition, pointY = _AmberPosition;
            ChangeGBAMToCoordinate(ref pointX, ref pointY);
        }
    }
    //
    public void ImagePointToColorPosMac(ref double posInImageWinX, ref double posInImageWinY, Rect visibleRect)
    {
        // Undoes the offsets of ColorPosToImagePointPosMac without clamping, e.g. 47 becomes 22.
        // The raw position first drives ChangePointValueFromWinPos.
        int iXPos = (int)(posInImageWinX);
        int iYPos = (int)(posInImageWinY);
        int pointCenterH = POINTIMAGEWIDH / 2;
        int pointCenterV = POINTIMAGEHEIGHT / 2;

        {
            ChangePointValueFromWinPos(iXPos, iYPos, false, ColorEventType.Move);

            posInImageWinX = (double)(iXPos - 35 + pointCenterH);
            posInImageWinY = (double)(iYPos + 35 - pointCenterV);

            int pointX = _GreenPosition, pointY = _AmberPosition;
            ChangeGBAMToCoordinate(ref pointX, ref pointY);
        }
    }

    /// <summary>
    /// Measures the point from the pad center with y pointing up, e.g. (300, 100) gives (44, 150).
    /// When bMouseKeyUp is false and a marker exists, it updates the steps from that offset, moves
    /// the cursor over the marker in the top-most window and sends a left-button event to the
    /// marker's window. Both callers pass false and Move.
    /// </summary>
    void ChangePointValueFromWinPos(int pointX, int pointY, bool bMouseKeyUp, ColorEventType colorEventType)
    {
        int iCenterX = ColRectW / 2;
        int iCenterY = ColRectH / 2;

        int iPosCenterX = (int)(pointX - iCenterX);
        int iPosCenterY = (int)(iCenterY - pointY);

        if (!bMouseKeyUp && m_point != null)
        {
            var topWndow = MainUtility.getTopMostWindow();
            if (topWndow != null)
            {
                // The cursor target is the marker's position mapped into the top-most window plus
                // the marker's CurrentPoint offset.
                var pos = m_point.MapPosition2(this, topWndow);
                Point pnt = new Point(pos.X + m_point.CurrentPoint.X, pos.Y + m_point.CurrentPoint.Y);
                ChangePointToGBAM(iPosCenterX, iPosCenterY);

                Debug.WriteLine($"point topWndow");

                topWndow.ChangeCursorLocation2(new System.Drawing.Point((int)pnt.X, (int)pnt.Y));
            }

            var window = m_point.Window;
            if(window != null)
            {
                GC.Collect(); GC.WaitForPendingFinalizers(); GC.Collect();
                var pnts = window.GetPositionInFrame(this);
                 

                MauiCGPoint point = new((nfloat)pointX, (nfloat)pointY);
                var windowPos  = new Point(point.toSP().X + pnts.X, point.toSP().Y + pnts.Y);
                ChangePointToGBAM(iPosCenterX, iPosCenterY);

                Debug.WriteLine($"point window:{window.GetType().Name}: {point}, {nameof(pnts)}:{pnts}");
                Debug.WriteLine($"point windowPos:{window.GetType().Name}: {windowPos}");

                uint wLBtn;

                // Both callers pass Move, so 0x1 is the code that gets sent.
                if (colorEventType == ColorEventType.Up)
                    wLBtn = 0x202;
                else
                    wLBtn = 0x1;


                var location = point;
                var p = location;
                // 點擊中心是在左上角不變
                p.X -= (MOVEWIDH / 2);
                p.Y -= (MOVEWIDH / 2);

                // The event location is the raw point moved up and left by half of MOVEWIDH (250),
                // e.g. (300, 100) is sent as (50, -150).
                window.SendMouseLBtnEvent(wLBtn, new MouseEventArgs().SetLocation1(p), this);
            }
        }
    }

    /// <summary>
    /// Each gain is floored at 0.5, and the largest channel becomes the reference, with ties going
    /// to green, then blue. The other two become ratios of at most 1, so both positions stay inside
    /// the pad and the uint casts never see a negative. Example: R = 1, G = 2, B = 1 gives Green 0
    /// and Blue 0.5, so X = 256 and, with _AmberPosition not positive, Y = 250 + 125 = 375.
    /// </summary>
    public void UpdateFromGBAMgains(FColorFloat RGBgains, bool bNotify2Parent = true)
    {
        double fRedGainMax = Math.Max(RGBgains.Red, 0.5);
        double fGreenGainMax = Math.Max(RGBgains.Green, 0.5);
        double fBlueGainMax = Math.Max(RGBgains.Blue, 0.5);
        uint uiPosX, uiPosY;

        FColorFloat fGbam = new FColorFloat();

        if (fGreenGainMax >= fRedGainMax && fGreenGainMax >= fBlueGainMax)
        {
            fGbam.Green = 0;
            fGbam.Blue = fBlueGainMax / fGreenGainMax;
            fGbam.Amber = -fRedGainMax / fGreenGainMax;
        }
        else if (fBlueGainMax >= fRedGainMax && fBlueGainMax >= fGreenGainMax)
        {
            fGbam.Blue = 0;
            fGbam.Green = fGreenGainMax / fBlueGainMax;
            fGbam.Amber = -fRedGainMax / fBlueGainMax;
        }
        else
        {
            fGbam.Amber = 0;
            fGbam.Green = fGreenGainMax / fRedGainMax;
            fGbam.Blue = fBlueGainMax / fRedGainMax;
        }

        // The sign of the current blue step chooses the side of center for X; the amber step does
        // the same for Y.
        if (_BluePosition > 0)
            uiPosX = (uint)((ColRectW / 2) - (ColRectW / 2) * fGbam.Green);
        else
            uiPosX = (uint)((ColRectW / 2) + (ColRectW / 2) * fGbam.Green);

        if (_AmberPosition > 0)
            uiPosY = (uint)((ColRectH / 2) - (ColRectH / 2) * fGbam.Blue);
        else
            uiPosY = (uint)((ColRectH / 2) + (ColRectH / 2) * fGbam.Blue);

        // Placing the marker rewrites the green and amber steps from the new pad position. Passing
        // bNotify2Parent as false suppresses the change event.
        updatePointOnMac(uiPosX, uiPosY, ColorEventType.Up);

        if (bNotify2Parent)
        {
            HandleColorValueChange(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The location goes through TransportKit.Point2Int and is handed to SetPointImageLocation. If
    /// either coordinate is -1, the half of _ColorImageSize (halved with a shift) is used instead,
    /// e.g. a 512 by 500 image gives (256, 250) and zero steps. mRatio is fixed at 1.
    /// </summary>
    void updatePointOnMac(float orgPointX, float orgPointY, ColorEventType colorEventType)
    {
        double mRatio = 1.0;
        int pX, pY;
        Point pt = new Point(0, 0);
        if (m_point != null)
        {
            Microsoft.Maui.Graphics.Size nsSIZE = _ColorImageSize;
            pX = (int)(orgPointX);
            pY = (int)(orgPointY);

            if (pX == -1 || pY == -1)
            {
                int x, y;
                x = (int)(nsSIZE.Width / mRatio);
                y = (int)(nsSIZE.Height / mRatio);
                x >>= 1;
                y >>= 1;
                pt = new Point(x, y);
                ChangePointToGBAM(x - ColRectW / 2, y - ColRectH / 2);
            }
            else
            {
                int x, y;
                var tpr = TransportKit.Point2Int(new Point(pX, pY));
                x = (int)(tpr.x / mRatio);
                y = (int)(tpr.y / mRatio);
                pt = new Point(x, y);
                ChangePointToGBAM(x - ColRectW / 2, y - ColRectH / 2);
            }

            m_point.SetPointImageLocation(pt.X, pt.Y);
        }
    }
    /// <summary>
    /// Divides each offset by half the pad width (256) and truncates, so only offsets of 256 or
    /// more register: 300 gives 64, 100 gives 0 and -300 gives -64. The y result is negated, so
    /// pointY = 300 gives amber -64.
    /// </summary>
    void ChangePointToGBAM(int pointX, int pointY)
    {
        var t = ColRectW;
        int iPosCenterX = (int)(pointX * 1.0 / (t / 2));
        int iPosCenterY = (int)(pointY * 1.0 / (t / 2));
        _GreenPosition = iPosCenterX * 64;
        _AmberPosition = -iPosCenterY * 64;
    }
    /// <summary>
    /// Maps steps back to pad coordinates at 512 / 64 = 8 points per step around the center, with y
    /// inverted: green 8 gives x 320 and amber 8 gives y 186.
    /// </summary>
    void ChangeGBAMToCoordinate(ref int pointX, ref int pointY)
    {
        int iPosCenterX = (int)pointX;
        int iPosCenterY = (int)pointY;

        int iCenterX = ColRectW / 2;
        int iCenterY = ColRectH / 2;

        var t = ColRectW;
        pointX = ((int)(iPosCenterX * 1.0 / 64 * t + iCenterX));
        pointY = ((int)(iPosCenterY * (-1.0 / 64) * t + iCenterY));
    }
    #endregion
    #endregion
}
