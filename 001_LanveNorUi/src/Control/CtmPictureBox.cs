/*
 * Shows one image in a WinForms control with its own scroll bars, and does all of its drawing in
 * customPaint. customPaint draws into an off-screen 24-bit buffer that FuncDrawIcm then copies to
 * the window with a colour profile, or draws straight onto the window. By main-window flag and
 * PictureBoxSizeMode, customPaint hands the work to drawImageMw, drawZoomSize or drawCenterImage;
 * each works out a source rectangle in image pixels from the scroll offsets, a destination
 * rectangle centred in ViewSize, and records the placement in m_rectImage and m_ImageSize. The
 * scroll state is shared: the checkViewScroll methods set bar visibility and maxima from image
 * size times fViewRateReal, the bar events turn bar values back into image-pixel offsets, and
 * setScrollPosition places the bars inside the view-mode margins. SuspendPaint and ResumePaint
 * must be called in pairs, because any nonzero count stops customPaint entirely.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LanveNor;
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Control
{
  /// <summary>
  /// A UserControl, not a PictureBox: OnPaint and OnPaintBackground are empty, so every pixel comes
  /// from customPaint, which WndProc calls after each paint message.
  /// </summary>
  public class CtmPictureBox : UserControl
  {
    /// <summary>
    /// Chooses the localised text that customPaint centres in a main-window control that has no
    /// image; MessageNothing matches no case there, so no text is drawn.
    /// </summary>
    public enum DisplayMessageMode
    {
      MessageNothing,
      MessageNoImage,
      MessageSomeImage,
      MessageErrorImage
    }

    /// <summary>
    /// One-shot flag: when true, the next OnSizeChanged in a main window skips setScrollPosition
    /// and sets it back to false.
    /// </summary>
    public bool m_bScMaxMin { get; set; }

    public DisplayMessageMode m_DisplayMessageMode = DisplayMessageMode.MessageNoImage;
    /// <summary>
    /// Whole-number magnification used by drawCenterImage and getZoomRect; for example, an image
    /// 400 wide at rate 2 takes up 800 scaled pixels, so it needs a bar when ViewSize is narrower.
    /// </summary>
    private int m_iViewRate = 1;
    /// <summary>
    /// Fractional magnification used by drawImageMw; fViewRateReal multiplies it by m_iViewRate
    /// only when bIsMainWindow is set, and the constructor and ClearImage reset it to 1.0.
    /// </summary>
    public float m_fMagnificationOfMw { get; set; }
    private bool m_bIsMainWindow;
    private Image m_Image;
    private PictureBoxSizeMode m_SizeMode = PictureBoxSizeMode.AutoSize;
    /// <summary>
    /// Reused by the ViewSize getter, which overwrites both fields on every read, so its value
    /// outside that getter means nothing.
    /// </summary>
    private Size m_sizeViewArea = Size.Empty;
    /// <summary>
    /// Screen placement of the image from the last draw; X and Y go negative while scrolled, which
    /// is why ViewRectangle clamps them.
    /// </summary>
    private Rectangle m_rectImage = Rectangle.Empty;
    private Size m_ImageSize = Size.Empty;
    /// <summary>
    /// Compared with the current image size in the iViewRate setters; only when the two match does
    /// a rate above 1 lead to a new scroll calculation.
    /// </summary>
    private Size m_OrginalImageSize = Size.Empty;
    /// <summary>
    /// Destination rectangle of the last main-window draw; customPaint uses it for the shade and
    /// the CompOver selection frame when no bar is visible.
    /// </summary>
    public RectangleF m_rectDrawMw = RectangleF.Empty;
    /// <summary>
    /// Source rectangle, in image pixels, cut out by the last drawImageMw call.
    /// </summary>
    public RectangleF m_rectCutMw = RectangleF.Empty;
    private InterpolationMode m_InterpolationMode;
    /// <summary>
    /// Area of the switch button that customPaint draws only in CompOver mode; the icon rectangle
    /// below sits inside it, inset by 5 pixels.
    /// </summary>
    public Rectangle RectDrawCangeBtn = new Rectangle(0, 0, 60, 22);
    public Rectangle RectDrawCangeImage = new Rectangle(5, 5, 46, 11);
    private Image m_ChangeImage = LanveNor.Properties.Resources.pict_switch;

    /// <summary>
    /// Half-transparent grey (alpha 0x80), so the image stays partly visible behind the switch
    /// button.
    /// </summary>
    private readonly SolidBrush m_brushCangeBtn = new SolidBrush(Color.FromArgb(0x80, 128, 128, 128));
    private readonly SolidBrush m_brushTransparentBtn = new SolidBrush(Color.FromArgb(0x0, 44, 44, 44));
    public int m_thumIndex = -1;
    /// <summary>
    /// Colour of the drop shade that customPaint draws when m_offsetShade is above zero.
    /// </summary>
    private readonly SolidBrush m_BrudhShade = new SolidBrush(Color.FromArgb(0x6B, 0x6A, 0x6D));
    /// <summary>
    /// checkViewScroll() returns without touching the bars unless this is true; the Image setter
    /// and the iViewRate setters set it back to false right after calling it.
    /// </summary>
    public bool bManualResize { get; set; }
    /// <summary>
    /// Picks the margins set by the ViewMode setter; both comparison modes keep 2 pixels free on
    /// each side, and CompOver also shows the switch button.
    /// </summary>
    public enum ViewDispMode
    {
      Normal = 0,
      CompTile = 1,
      CompOver = 2,
    }
    public int m_mode = 0;
    private ViewDispMode m_ViewMode;
    /// <summary>
    /// Margins taken off ViewSize and added to the drawing and bar positions; only the ViewMode
    /// setter changes them.
    /// </summary>
    private int m_offsetTop = 0;
    private int m_offsetBottom = 0;
    private int m_offsetLeft = 0;
    private int m_offsetRight = 0;
    private int m_offsetShade = 0;
    /// <summary>
    /// Scroll offsets in unscaled image pixels (bar value divided by fViewRateReal); the draw
    /// methods use them as the origin of the source rectangle.
    /// </summary>
    private float m_fScrollPosY = 0;
    private float m_fScrollPosX = 0;
    /// <summary>
    /// Tells checkViewScroll() to move bar values so the same image point stays centred; set when
    /// the rate changes while an image is present, cleared in the Image setter's finally block.
    /// </summary>
    private bool isViewRateChange = false;
    /// <summary>
    /// When true and ViewMode is not Normal, customPaint draws a 2-pixel white frame.
    /// </summary>
    public bool bSelected { get; set; }

    /// <summary>
    /// Setting the mode only changes the margins and does not repaint; callers need a layout and
    /// paint afterwards for the new margins to show.
    /// </summary>
    public ViewDispMode ViewMode
    {
      get
      {
        return m_ViewMode;
      }
      set
      {
        m_ViewMode = value;
        switch (m_ViewMode)
        {
          case ViewDispMode.Normal:
            m_offsetTop = 0;
            m_offsetBottom = 0;
            m_offsetLeft = 0;
            m_offsetRight = 0;
            m_offsetShade = 0;
            break;
          case ViewDispMode.CompTile:
            m_offsetTop = 2;
            m_offsetBottom = 2;
            m_offsetLeft = 2;
            m_offsetRight = 2;
            m_offsetShade = 0;
            break;
          case ViewDispMode.CompOver:
            m_offsetTop = 2;
            m_offsetBottom = 2;
            m_offsetLeft = 2;
            m_offsetRight = 2;
            m_offsetShade = 0;
            break;
        }
      }
    }

    /// <summary>
    /// True: draw into m_imgBuffer and push it through FuncDrawIcm with the colour profile. False:
    /// draw straight onto the window handle, and the buffer is never copied.
    /// </summary>
    public bool isCustomBufferMode = true;
    /// <summary>
    /// Created and resized in OnSizeChanged; until the first size change it is null, and
    /// customPaint then returns before drawing.
    /// </summary>
    private Image m_imgBuffer = null;
    public string strColorProfilePath { get; set; }
    /// <summary>
    /// Raised by customPaint with its own Graphics after the built-in drawing and before that
    /// Graphics is disposed, so handlers draw on top of the image and must not keep it.
    /// </summary>
    public event CustomPaintHandler paintEvent;
    public delegate void CustomPaintHandler(Graphics g);

    private int code;
    public int posX = -1;
    public int posY = -1;

    private IContainer components = null;
    /// <summary>
    /// Child scroll bars whose values are in scaled pixels; the ChangeValue handlers divide by
    /// fViewRateReal to get image pixels.
    /// </summary>
    public CtmHScrollBar HScroll;
    public CtmVScrollBar VScroll;

    #region 画像拡大プロパティ
    /// <summary>
    /// Copy of m_Image with the zoom overlay pasted in, rebuilt on every drawCenterImage call while
    /// an overlay is set.
    /// </summary>
    private Image m_clImage = null;//拡大画像
    private Image m_ZoomImage = null;
    /// <summary>
    /// Position, in image pixels, at which the overlay is pasted onto the copy of the image.
    /// </summary>
    private int m_ZoomX;
    private int m_ZoomY;
    public float m_ZoomRatio = 0;
    /// <summary>
    /// Set by drawCenterImage to show whether the last non-main-window draw included the overlay.
    /// </summary>
    public bool isZoom = false;
    public bool isZoomLoupe = false;
    public bool zoomStart = false;
    public Image m_QuickImage = null;

    /// <summary>
    /// 警告表示の状態を保有
    /// </summary>
    public bool bWar = false;
    /// <summary>
    /// 青)警告状態を取得後、ピクチャーボックスに渡す値
    /// </summary>
    public int iBlueLevel = 0;
    /// <summary>
    /// 赤)警告状態を取得後、ピクチャーボックスに渡す値
    /// </summary>
    public int iRedLevel = 0;
    /// <summary>
    /// 警告状態を取得後、ピクチャーボックスに渡す値
    /// </summary>
    public int iViewColor = 0;

    /// <summary>
    /// インスタンスが保有しているビューイング画像をズーム用の画像に差し替えても良いか
    /// </summary>
    /// <param name="zoomImage"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="ratio"></param>
    public void zoomImage(Image zoomImage, int x, int y, float ratio)
    {
      // Keeps a reference to the given image, not a copy; the control now owns it, ClearZoomImage
      // disposes it, and it appears from the next drawCenterImage on.
      this.m_ZoomImage = zoomImage;
      m_ZoomX = x;
      m_ZoomY = y;
      m_ZoomRatio = ratio;
    }

    private int m_ZoomXPre = 0;
    private int m_ZoomYPre = 0;
    private Image m_ZoomImageWar;

    /// <summary>
    /// Reads a pixel of the overlay at a point given in image pixels; the bounds checks are strict,
    /// so points on the overlay's left or top edge return Color.Empty. Example: overlay at (100,50)
    /// sized 20x20, point (110,60) reads overlay pixel (10,10).
    /// </summary>
    public Color zoomImageColor(int x, int y)
    {
      try
      {
        if (this.m_ZoomImage != null && x > m_ZoomX && (m_ZoomX + m_ZoomImage.Width) > x
            && y > m_ZoomY && (m_ZoomY + m_ZoomImage.Height) > y)
        {
          // The cast throws if the overlay is not a Bitmap; the catch below turns that, like any
          // other failure, into Color.Empty.
          return ((Bitmap)m_ZoomImage).GetPixel(x - m_ZoomX, y - m_ZoomY);
        }
        else
          return Color.Empty;
      }
      catch
      {
        return Color.Empty;
      }
    }

    /// <summary>
    /// Returns the composite with the overlay while one exists, and the plain image otherwise.
    /// </summary>
    public Image LoupeImage()
    {
      if (m_ZoomImage != null && m_clImage != null && m_clImage != null)
        return m_clImage;
      else
        return Image;
    }

    /// <summary>
    /// Disposes and drops both the overlay and the composite, so the next drawCenterImage draws the
    /// plain image and sets isZoom to false.
    /// </summary>
    public void ClearZoomImage()
    {
      if (m_ZoomImage != null)
      {
        m_ZoomImage.Dispose();
        m_ZoomImage = null;
      }
      if (m_clImage != null)
      {
        m_clImage.Dispose();
        m_clImage = null;
      }
      isZoom = false;
    }
    #endregion

    public PictureBoxSizeMode ePictureBoxSizeMode
    {
      get
      {
        return m_SizeMode;
      }
      set
      {
        // Setting the same mode again does nothing; otherwise, with an image present, the bars are
        // set up before they are placed and before the repaint.
        if (m_SizeMode != value)
        {
          m_SizeMode = value;
          if (m_Image != null)
          {
            setInitialScrollPoint();

            //Now finally position and render
            setScrollPosition();

            customPaint();
          }
        }
      }
    }
    public Image Image
    {
      get
      {
        return m_Image;
      }
      set
      {
        // Assigning null disposes the current image, so the caller must not use that object
        // afterwards; a non-null assignment does not dispose the old one.
        if (value == null)
        {
          if (m_Image != null)
          {
            m_Image.Dispose();
          }
        }
        m_Image = value;
        if (m_Image != null)
        {
          try
          {
            // Runs while bManualResize still has its earlier value, then resets it; the finally
            // block clears isViewRateChange even if the recalculation throws.
            checkViewScroll();
            bManualResize = false;
            ImageBaseSize = value.Size;
          }
          finally
          {
            isViewRateChange = false;
          }
          // Sets bar visibility from the new image, places the bars and repaints.
          setViewScrollAndPict();
        }
      }
    }

    /// <summary>
    /// Unscaled size of the last image assigned through the Image setter.
    /// </summary>
    public Size ImageBaseSize
    {
      get;
      set;
    }

    public InterpolationMode eInterpolationMode
    {
      get
      {
        return m_InterpolationMode;
      }
      set
      {
        m_InterpolationMode = value;
      }
    }
    public Rectangle ImageRectangle
    {
      get
      {
        return m_rectImage;
      }
      set
      {
        m_rectImage = value;
      }
    }
    /// <summary>
    /// The last image placement with negative X or Y clamped to 0 and the size kept; the setter
    /// ignores its value. setScrollPosition uses its size as the bars' large change.
    /// </summary>
    public Rectangle ViewRectangle
    {
      get
      {
        return new Rectangle((m_rectImage.X < 0) ? 0 : m_rectImage.X, (m_rectImage.Y < 0) ? 0 : m_rectImage.Y, m_rectImage.Width, m_rectImage.Height);
      }
      set
      {
      }
    }

    public Size ImageSize
    {
      get
      {
        return m_ImageSize;
      }
    }
    public Size OrginalImageSize
    {
      set
      {
        m_OrginalImageSize = value;
      }
    }
    /// <summary>
    /// A rate of 1 or less only stores the value. Above 1, with an image whose size equals
    /// m_OrginalImageSize, it redoes the scroll layout and repaints; otherwise isViewRateChange
    /// stays set until the next Image assignment clears it.
    /// </summary>
    public int iViewRate
    {
      get
      {
        return m_iViewRate;
      }
      set
      {
        m_iViewRate = value;
        if (m_Image != null)
        {
          isViewRateChange = true;
        }
        if (m_iViewRate > 1)
        {
          if (m_Image != null && m_Image.Size.Equals(m_OrginalImageSize))
          {
            checkViewScroll();
            bManualResize = false;
            isViewRateChange = false;
            customPaint();
          }
        }
      }
    }

    /// <summary>
    /// Same as iViewRate but never repaints, so the caller must call customPaint or Refresh.
    /// </summary>
    public int iViewRate2
    {
      get
      {
        return m_iViewRate;
      }
      set
      {
        m_iViewRate = value;
        if (m_Image != null)
        {
          isViewRateChange = true;
        }
        if (m_iViewRate > 1)
        {
          if (m_Image != null && m_Image.Size.Equals(m_OrginalImageSize))
          {
            checkViewScroll();
            bManualResize = false;
            isViewRateChange = false;
          }
        }
      }
    }

    /// <summary>
    /// Combined magnification; for example, rate 2 with magnification 0.5 gives 1.0 in a main
    /// window, while any other window uses the rate alone.
    /// </summary>
    public float fViewRateReal
    {
      get
      {
        if (bIsMainWindow)
        {
          return (m_iViewRate) * m_fMagnificationOfMw;
        }
        else
        {
          return m_iViewRate;
        }
      }
    }

    public bool bIsMainWindow
    {
      get
      {
        return m_bIsMainWindow;
      }
      set
      {
        m_bIsMainWindow = value;
      }
    }

    /// <summary>
    /// Re-raised from either bar's Scroll event with this control as sender and a new copy of the
    /// arguments.
    /// </summary>
    public event ScrollEventHandler ScrollChanged;

    public delegate void ScrollEventHandler(object sender, ScrollEventArgs e);

    /// <summary>
    /// Event handlers can only be hooked after InitializeComponent has created the bars; both start
    /// hidden until an image needs them.
    /// </summary>
    public CtmPictureBox()
    {
      InitializeComponent();

      VScroll.ChangeValue += VScroll_ChangeValue;
      HScroll.ChangeValue += HScroll_ChangeValue;
      VScroll.Scroll += VScroll_Scroll;
      HScroll.Scroll += HScroll_Scroll;
      VScroll.Visible = false;
      HScroll.Visible = false;
      MinimumSize = new Size(200, 200);
      bManualResize = false;
      bSelected = false;
      m_fMagnificationOfMw = 1.0f;
      m_bScMaxMin = false;
    }

    private void HScroll_ChangeValue(Ui.Control.CtmHScrollBar sender)
    {
      // Turns the bar value into image pixels, for example fValue 300 at fViewRateReal 1.5 gives
      // an offset of 200; changes made with bOtherInput set only move the offset and do not
      // repaint.
      m_fScrollPosX = (HScroll.Visible) ? HScroll.fValue / fViewRateReal : 0;
      if (sender.bOtherInput == false)
      {
        customPaint();
      }
    }

    private void VScroll_ChangeValue(Ui.Control.CtmVScrollBar sender)
    {
      // Same conversion for the vertical axis; it gives 0 when the bar is hidden.
      m_fScrollPosY = (VScroll.Visible) ? VScroll.fValue / fViewRateReal : 0;
      if (sender.bOtherInput == false)
      {
        customPaint();
      }
    }

    private void HScroll_Scroll(Ui.Control.CtmHScrollBar sender, ScrollEventArgs e)
    {
      if (ScrollChanged != null)
      {
        ScrollChanged(this, new ScrollEventArgs(e.Type, e.OldValue, e.NewValue, e.ScrollOrientation));
      }
    }

    private void VScroll_Scroll(Ui.Control.CtmVScrollBar sender, ScrollEventArgs e)
    {
      if (ScrollChanged != null)
      {
        ScrollChanged(this, new ScrollEventArgs(e.Type, e.OldValue, e.NewValue, e.ScrollOrientation));
      }
    }

    /// <summary>
    /// Fits iW x iH into the view while keeping its aspect ratio; the axis that runs out first sets
    /// the scale. With bForceFit, the full control Width or Height is used, ignoring bars and
    /// margins. Example: ViewSize 400x300 and 800x400 gives scale 0.5, so 400x200.
    /// </summary>
    public Size getPreviewImageSize(int iW, int iH, bool bForceFit)
    {
      float nSize = 0;
      if ((float)ViewSize.Width / (float)ViewSize.Height > (float)iW / (float)iH)
      {
        if (bForceFit)
        {
          nSize = (float)Height / (float)iH;
        }
        else
        {
          nSize = (float)ViewSize.Height / (float)iH;
        }
      }
      else
      {
        if (bForceFit)
        {
          nSize = (float)Width / (float)iW;
        }
        else
        {
          nSize = (float)ViewSize.Width / (float)iW;
        }
      }
      return new Size((int)Math.Round(iW * nSize), (int)Math.Round(iH * nSize));
    }

    /// <summary>
    /// Drawable area: the control size minus any visible bar and the view-mode margins. Example:
    /// 359x384 in CompTile with the vertical bar (14 wide) visible gives 341x380.
    /// </summary>
    public Size ViewSize
    {
      get
      {
        if (VScroll.Visible)
        {
          m_sizeViewArea.Width = Width - VScroll.Width;
        }
        else
        {
          m_sizeViewArea.Width = Width;
        }
        if (HScroll.Visible)
        {
          m_sizeViewArea.Height = Height - HScroll.Height;
        }
        else
        {
          m_sizeViewArea.Height = Height;
        }
        m_sizeViewArea.Width -= (m_offsetLeft + m_offsetRight);
        m_sizeViewArea.Height -= (m_offsetTop + m_offsetBottom);
        return m_sizeViewArea;
      }
    }

    /// <summary>
    /// Lets the base handle the message first; after message 15 (WM_PAINT) customPaint draws,
    /// because the base paint leaves the surface empty.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
      base.WndProc(ref m);
      if (m.Msg == 15)
      {
        customPaint();
      }
    }

    /// <summary>
    /// Left empty: customPaint does all drawing after the paint message.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
    }

    /// <summary>
    /// The background is not erased here; customPaint fills the buffer with BackColor itself.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }
    /// <summary>
    /// Nesting count from SuspendPaint and ResumePaint; customPaint does nothing while it is
    /// nonzero.
    /// </summary>
    int m_rendererSuspendCount = 0;

    public void customPaint()
    {
      // A suspended control neither draws nor copies the buffer to the screen.
      if (m_rendererSuspendCount != 0)
      {
        return;
      }
      Graphics g = null;
      bool bMode = false;
      // A main window draws even without an image, so it can show the no-image message; a non-main
      // window needs an image.
      if (m_bIsMainWindow)
      {
        if (m_imgBuffer != null)
        {
          if (isCustomBufferMode)
          {
            // Filling with BackColor first wipes the previous frame from the reused buffer.
            g = Graphics.FromImage(m_imgBuffer);

            SolidBrush b = new SolidBrush(BackColor);
            g.FillRectangle(b, DisplayRectangle);
            b.Dispose();
          }
          else
          {
            // Without the buffer, drawing goes straight to the window and FuncDrawIcm is not used.
            g = Graphics.FromHwnd(Handle);
          }
          g.InterpolationMode = m_InterpolationMode;
        }
        else
        {
          if (m_imgBuffer != null)
          {
            bMode = true;
          }
          else
          {
            return;
          }
        }
      }
      else
      {
        if (m_Image != null)
        {
          if (m_imgBuffer != null)
          {
            if (isCustomBufferMode)
            {
              g = Graphics.FromImage(m_imgBuffer);

              SolidBrush b = new SolidBrush(BackColor);
              g.FillRectangle(b, DisplayRectangle);
              b.Dispose();
            }
            else
            {
              g = Graphics.FromHwnd(Handle);
            }
            g.InterpolationMode = m_InterpolationMode;
          }
          else
          {
            if (m_imgBuffer != null)
            {
              bMode = true;
            }
            else
            {
              return;
            }
          }
        }
        else
        {
          // A non-main window with no image draws nothing, but bMode makes the existing buffer
          // contents still get copied out below with bMode true.
          if (m_imgBuffer != null)
          {
            bMode = true;
          }
          else
          {
            return;
          }
        }
      }
      if (!bMode)
      {
        if (m_bIsMainWindow)
        {
          // In a main window every size mode except Zoom goes to drawImageMw.
          switch (m_SizeMode)
          {
            case PictureBoxSizeMode.StretchImage:
            case PictureBoxSizeMode.AutoSize:
            case PictureBoxSizeMode.CenterImage:
              drawImageMw(g);
              break;
            case PictureBoxSizeMode.Zoom:
              drawZoomSize(g);
              break;
            case PictureBoxSizeMode.Normal:
            default:
              drawImageMw(g);
              break;
          }
          if (m_Image == null)
          {
            string strTempText = "";
            switch (m_DisplayMessageMode)
            {
              case DisplayMessageMode.MessageNoImage:
                strTempText = StringTextUtility.GetStringText(
                  StringTextEnums.ST3003_MessageNoImage.ToString());
                break;
              case DisplayMessageMode.MessageSomeImage:
                strTempText = StringTextUtility.GetStringText(
                  StringTextEnums.ST3013_MessageSomeImage.ToString());
                break;
              case DisplayMessageMode.MessageErrorImage:
                strTempText = StringTextUtility.GetStringText(
                 StringTextEnums.ST7100_OMT_Can_Not_Open_Msg.ToString());
                break;
            }
            // The key is looked up again through PreferenceManager for the final text and font; it
            // is measured with the control Font up to 1000 wide and centred. Example: 400x300
            // control, text 120x16, top-left (140, 141.5).
            if (strTempText != "")
            {
              string strMessage = strTempText;
              StringTxtData messageTxtData = PreferenceManager.getStringTxtData(strTempText);
              strMessage = messageTxtData.Text;
              SizeF size = g.MeasureString(strMessage, this.Font, 1000);
              RectangleF recF2 = new RectangleF((this.Size.Width / 2) - (size.Width / 2), (this.Size.Height / 2) - (size.Height / 2) - 0.5f, size.Width, size.Height);
              
              g.DrawString(strMessage, messageTxtData.StringFont, Brushes.White, recF2);
            }
          }
          if (m_offsetShade > 0 && m_Image!=null)
          {
            // With scroll bars the shade follows the margins of the whole view; without them it
            // hugs the drawn image rectangle.
            if (VScroll.Visible || HScroll.Visible)
            {
              Rectangle rectBottom = new Rectangle(m_offsetLeft + m_offsetShade + 1, Height - m_offsetBottom + 1, Width - (m_offsetLeft + m_offsetRight), m_offsetShade);
              Rectangle rectRight = new Rectangle(Width - m_offsetRight + 1, m_offsetTop + m_offsetShade + 1, m_offsetShade, Height - (m_offsetTop + m_offsetBottom));
              g.FillRectangle(m_BrudhShade, rectBottom);
              g.FillRectangle(m_BrudhShade, rectRight);
            }
            else
            {
              Rectangle rectBottom = new Rectangle((int)m_rectDrawMw.X + m_offsetShade + 1, (int)m_rectDrawMw.Y + (int)m_rectDrawMw.Height + 1, (int)m_rectDrawMw.Width, m_offsetShade);
              Rectangle rectRight = new Rectangle((int)m_rectDrawMw.X + (int)m_rectDrawMw.Width + 1, (int)m_rectDrawMw.Y + m_offsetShade + 1, m_offsetShade, (int)m_rectDrawMw.Height);
              g.FillRectangle(m_BrudhShade, rectBottom);
              g.FillRectangle(m_BrudhShade, rectRight);
            }

          }
          //切替ボタン表示
          if (m_ViewMode == ViewDispMode.CompOver)
          {
            g.FillRectangle(m_brushCangeBtn, RectDrawCangeBtn);

            g.DrawImage(m_ChangeImage, RectDrawCangeImage);

          }
          //選択枠表示
          if (bSelected && m_ViewMode != ViewDispMode.Normal)
          {
            Pen p = new Pen(Color.White, 2f);
            if (m_Image == null)
            {
              g.DrawRectangle(p, 1, 1, Width - 2, Height - 2);
            }
            else if (m_ViewMode == ViewDispMode.CompTile || VScroll.Visible || HScroll.Visible)
            {
              Rectangle rec = new Rectangle((m_offsetLeft - 1) < 0 ? 1 : m_offsetLeft - 1, (m_offsetTop - 1) < 0 ? 1 : m_offsetTop - 1, Width - (m_offsetLeft + m_offsetRight) + 2, Height - (m_offsetTop + m_offsetBottom) + 2);
              g.DrawRectangle(p, rec);
            }
            else if (m_ViewMode == ViewDispMode.CompOver)
            {
              Rectangle rec = new Rectangle((((int)m_rectDrawMw.X) - 1) < 0 ? 1 : ((int)m_rectDrawMw.X - 1), (((int)m_rectDrawMw.Y) - 1) < 0 ? 1 : ((int)m_rectDrawMw.Y - 1), (int)m_rectDrawMw.Width + 2, (int)m_rectDrawMw.Height + 2);
              g.DrawRectangle(p, rec);
            }
          }
        }
        else
        {
          // In other windows every mode except Zoom ends in drawCenterImage; AutoSize calls
          // drawAutoSize first, which draws nothing.
          switch (m_SizeMode)
          {
            case PictureBoxSizeMode.AutoSize:
              drawAutoSize(g);
              drawCenterImage(g);
              break;
            case PictureBoxSizeMode.CenterImage:
              drawCenterImage(g);
              break;
            case PictureBoxSizeMode.StretchImage:
              drawCenterImage(g);
              break;
            case PictureBoxSizeMode.Zoom:
              drawZoomSize(g);
              break;
            case PictureBoxSizeMode.Normal:
            default:
              drawCenterImage(g);
              break;
          }
        }
        if (paintEvent != null)
        {
          paintEvent(g);
        }
        // Disposed only after paintEvent handlers have drawn with it.
        g.Dispose();
      }
      // Copies the buffer to the window through the colour profile; bMode tells FuncDrawIcm that
      // nothing new was drawn this time.
      if (isCustomBufferMode && m_imgBuffer != null)
      {
        FuncDrawIcm function = new FuncDrawIcm(Handle, m_imgBuffer);
        function.drawImageToHandle(strColorProfilePath, bMode);
        function.Dispose();
      }

      // Brings the bars above other children so the image drawing never hides them.
      VScroll.BringToFront();
      HScroll.BringToFront();
    }
    override public void Refresh()
    {
      base.Refresh();
      customPaint();
    }
    private void drawAutoSize(Graphics g)
    {
    }
    /// <summary>
    /// Fits the whole image in the view and hides both bars. Example: ViewSize 400x300 (ratio
    /// 1.33), image 1000x500 (ratio 2) is width-limited at 0.4, giving 400x200 at y 50 plus the top
    /// margin.
    /// </summary>
    private void drawZoomSize(Graphics g)
    {
      try
      {
        VScroll.Visible = false;
        HScroll.Visible = false;
        float nSize = 0;
        if ((float)ViewSize.Width / (float)ViewSize.Height > (float)Image.Width / (float)Image.Height)
        {
          nSize = (float)ViewSize.Height / (float)Image.Height;
        }
        else
        {
          nSize = (float)ViewSize.Width / (float)Image.Width;
        }
        m_rectImage.Width = (int)Math.Round(Image.Width * nSize);
        m_rectImage.Height = (int)Math.Round(Image.Height * nSize);
        m_ImageSize.Width = m_rectImage.Width;
        m_ImageSize.Height = m_rectImage.Height;
        m_rectImage.X = (int)Math.Round(ViewSize.Width / 2f - m_rectImage.Width / 2f) + m_offsetLeft;
        m_rectImage.Y = (int)Math.Round(ViewSize.Height / 2f - m_rectImage.Height / 2f) + m_offsetTop;
        m_rectDrawMw = m_rectImage;
        // Every exception is swallowed, so a missing image simply leaves the background.
        g.DrawImage(Image, m_rectImage);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Returns the source rectangle, in image pixels, that drawCenterImage would cut out. Example:
    /// image 1000x800, rate 2, ViewSize 400x300 gives (scrollX, scrollY, 200, 150); on an axis that
    /// fits, the whole image length is used from 0.
    /// </summary>
    public RectangleF getZoomRect()
    {
      RectangleF rectC;
      if (m_iViewRate < 2)
      {
        rectC = new RectangleF(
              ((Image.Width * m_iViewRate) > ViewSize.Width) ? (float)Math.Round(m_fScrollPosX) : 0,
              ((Image.Height * m_iViewRate) > ViewSize.Height) ? (float)Math.Round(m_fScrollPosY) : 0,
              ((Image.Width * m_iViewRate) > ViewSize.Width) ? (float)Math.Round(ViewSize.Width / (float)m_iViewRate) : Image.Width,
              ((Image.Height * m_iViewRate) > ViewSize.Height) ? (float)Math.Round(ViewSize.Height / (float)m_iViewRate) : Image.Height
              );
      }
      else
      {
        rectC = new RectangleF(
              ((Image.Width * m_iViewRate) > ViewSize.Width) ? m_fScrollPosX : 0,
              ((Image.Height * m_iViewRate) > ViewSize.Height) ? m_fScrollPosY : 0,
              ((Image.Width * m_iViewRate) > ViewSize.Width) ? (float)ViewSize.Width / (float)m_iViewRate : Image.Width,
              ((Image.Height * m_iViewRate) > ViewSize.Height) ? (float)ViewSize.Height / (float)m_iViewRate : Image.Height
              );
      }

      return rectC;
    }

    private void drawCenterImage(Graphics g)
    {
      RectangleF rectC;
      // Rates below 2 round the source rectangle to whole pixels; higher rates keep fractions so
      // scrolling moves by less than one scaled pixel.
      if (m_iViewRate < 2)
      {
        rectC = new RectangleF(
              ((Image.Width * m_iViewRate) > ViewSize.Width) ? (float)Math.Round(m_fScrollPosX) : 0,
              ((Image.Height * m_iViewRate) > ViewSize.Height) ? (float)Math.Round(m_fScrollPosY) : 0,
              ((Image.Width * m_iViewRate) > ViewSize.Width) ? (float)Math.Round((float)ViewSize.Width / (float)m_iViewRate) : Image.Width,
              ((Image.Height * m_iViewRate) > ViewSize.Height) ? (float)Math.Round((float)ViewSize.Height / (float)m_iViewRate) : Image.Height
              );

      }
      else
      {
        rectC = new RectangleF(
              ((Image.Width * m_iViewRate) > ViewSize.Width) ? m_fScrollPosX : 0,
              ((Image.Height * m_iViewRate) > ViewSize.Height) ? m_fScrollPosY : 0,
              ((Image.Width * m_iViewRate) > ViewSize.Width) ? (float)ViewSize.Width / (float)m_iViewRate : Image.Width,
              ((Image.Height * m_iViewRate) > ViewSize.Height) ? (float)ViewSize.Height / (float)m_iViewRate : Image.Height
              );
      }

      // Scaled size reported through ImageSize; at rate 2 a 640x480 image gives 1280x960.
      m_ImageSize.Width = Image.Width * m_iViewRate;
      m_ImageSize.Height = Image.Height * m_iViewRate;
      RectangleF rectV;
      // The destination is centred on an axis that fits and fills the view on an axis that
      // scrolls. Example: rate 1, image 200x100, ViewSize 400x300, no margins gives a destination
      // at (100,100) sized 200x100.
      if (m_iViewRate < 2)
      {
        rectV = new RectangleF(
              (((Image.Width * m_iViewRate) > ViewSize.Width) ? 0 : (float)Math.Round(ViewSize.Width / 2f - Image.Width * m_iViewRate / 2f)) + m_offsetLeft,
              (((Image.Height * m_iViewRate) > ViewSize.Height) ? 0 : (float)Math.Round(ViewSize.Height / 2f - Image.Height * m_iViewRate / 2f)) + m_offsetTop,
              ((Image.Width * m_iViewRate) > ViewSize.Width) ? ViewSize.Width : Image.Width * m_iViewRate,
              ((Image.Height * m_iViewRate) > ViewSize.Height) ? ViewSize.Height : Image.Height * m_iViewRate);
      }
      else
      {
        rectV = new RectangleF(
              (((Image.Width * m_iViewRate) > ViewSize.Width) ? 0 : ViewSize.Width / 2f - Image.Width * m_iViewRate / 2f) + m_offsetLeft,
              (((Image.Height * m_iViewRate) > ViewSize.Height) ? 0 : ViewSize.Height / 2f - Image.Height * m_iViewRate / 2f) + m_offsetTop,
              ((Image.Width * m_iViewRate) > ViewSize.Width) ? ViewSize.Width : Image.Width * m_iViewRate,
              ((Image.Height * m_iViewRate) > ViewSize.Height) ? ViewSize.Height : Image.Height * m_iViewRate);
      }

      // Negative scaled scroll offset while scrolled, otherwise the destination origin times the
      // rate.
      m_rectImage.X = (rectC.X > 0) ? -(int)Math.Round(rectC.X) * m_iViewRate : (int)Math.Round(rectV.X) * m_iViewRate;
      m_rectImage.Y = (rectC.Y > 0) ? -(int)Math.Round(rectC.Y) * m_iViewRate : (int)Math.Round(rectV.Y) * m_iViewRate;
      m_rectImage.Width = (int)Math.Round(rectV.Width);
      m_rectImage.Height = (int)Math.Round(rectV.Height);

      try
      {
        // With an overlay, a fresh copy of the image gets the overlay pasted at m_ZoomX, m_ZoomY,
        // and that copy is drawn instead of m_Image.
        if (m_ZoomImage != null)
        {
          if (m_clImage != null)
          {
            m_clImage.Dispose();
            m_clImage = null;
          }
          m_clImage = (Image)m_Image.Clone();
          Graphics gr = Graphics.FromImage(m_clImage);
          if (bWar)
          {
            // The warning colouring runs on a copy, so m_ZoomImage itself is never passed to
            // createHistSub; the copy is disposed right after pasting.
            Image zoomImageWar = (Image)m_ZoomImage.Clone();

            // DGO 処理時間確認用にコンソールへ表示
            Console.WriteLine("警告表示 Start: " + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff"));

            FuncHistogram func = new FuncHistogram();
            func.createHistSub((Bitmap)zoomImageWar, iBlueLevel, iRedLevel, iViewColor, bWar);

            // DGO 処理時間確認用にコンソールへ表示
            Console.WriteLine("警告表示 End: " + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff"));

            gr.DrawImage(zoomImageWar, m_ZoomX, m_ZoomY);
            zoomImageWar.Dispose();
            zoomImageWar = null;
          }
          else
          {
          //拡大画像が存在していたら、拡大画面を書き込む。
          gr.DrawImage(m_ZoomImage, m_ZoomX, m_ZoomY);
          }
            gr.Dispose();

          // Draws the composite with the same source and destination as the plain path, so the
          // overlay scrolls with the image.
          g.DrawImage(m_clImage, rectV, rectC, GraphicsUnit.Pixel);
          isZoom = true;
          zoomStart = false;
        }
        else
        {
          g.DrawImage(m_Image, rectV, rectC, GraphicsUnit.Pixel);
          isZoom = false;
        }
      }
      catch (InvalidOperationException e)
      {
        LanveNorUtility.Log("--Exception Occurred but continue process.", false);
      }
      catch (OutOfMemoryException e)
      {
        m_Image.Dispose();
        m_Image = null;
        LanveNorUtility.Log("--Exception Occurred but continue process.", false);
      }

    }

    /// <summary>
    /// メイン画面
    /// </summary>
    /// <param name="g"></param>
    private void drawImageMw(Graphics g)
    {
      // Main-window version of drawCenterImage using the fractional m_fMagnificationOfMw. Example:
      // 1200x900 at 0.5 in 400x300 scrolls on both axes, cutting an 800x600 source into a 400x300
      // destination.
      if (m_Image == null)
      {
        return;
      }

      RectangleF rectC;
      rectC = new RectangleF(
            ((Image.Width * m_fMagnificationOfMw) > ViewSize.Width) ? (float)Math.Round(m_fScrollPosX) : 0,
            ((Image.Height * m_fMagnificationOfMw) > ViewSize.Height) ? (float)Math.Round(m_fScrollPosY) : 0,
            ((Image.Width * m_fMagnificationOfMw) > ViewSize.Width) ? (float)Math.Round(ViewSize.Width / m_fMagnificationOfMw) : Image.Width,
            ((Image.Height * m_fMagnificationOfMw) > ViewSize.Height) ? (float)Math.Round(ViewSize.Height / m_fMagnificationOfMw) : Image.Height
            );
      // Both rectangles are kept for customPaint's shade and frame and for other callers.
      m_rectCutMw = rectC;
      m_ImageSize.Width = (int)(Image.Width * m_fMagnificationOfMw);
      m_ImageSize.Height = (int)(Image.Height * m_fMagnificationOfMw);
      RectangleF rectV = new RectangleF(
            (((Image.Width * m_fMagnificationOfMw) > ViewSize.Width) ? 0 : (float)Math.Round(ViewSize.Width / 2f - (Image.Width * m_fMagnificationOfMw) / 2f)) + m_offsetLeft,
            (((Image.Height * m_fMagnificationOfMw) > ViewSize.Height) ? 0 : (float)Math.Round(ViewSize.Height / 2f - (Image.Height * m_fMagnificationOfMw) / 2f)) + m_offsetTop,
            ((Image.Width * m_fMagnificationOfMw) > ViewSize.Width) ? ViewSize.Width : Image.Width * m_fMagnificationOfMw,
            ((Image.Height * m_fMagnificationOfMw) > ViewSize.Height) ? ViewSize.Height : Image.Height * m_fMagnificationOfMw);
      m_rectDrawMw = rectV;
      // The rounded offset is scaled before being cast to int, so fractional magnifications keep
      // their precision until the end.
      m_rectImage.X = (rectC.X > 0) ? -(int)(Math.Round(rectC.X) * m_fMagnificationOfMw) : (int)(Math.Round(rectV.X) * m_fMagnificationOfMw);
      m_rectImage.Y = (rectC.Y > 0) ? -(int)(Math.Round(rectC.Y) * m_fMagnificationOfMw) : (int)(Math.Round(rectV.Y) * m_fMagnificationOfMw);
      m_rectImage.Width = (int)Math.Round(rectV.Width);
      m_rectImage.Height = (int)Math.Round(rectV.Height);
      try
      {
        g.DrawImage(m_Image, rectV, rectC, GraphicsUnit.Pixel);
      }
      catch (InvalidOperationException e)
      {
        LanveNorUtility.Log("--Exception Occurred but continue process.", false);
      }

    }

    /// <summary>
    /// Check to see if the handle and vertical scrollbars are   
    /// needed or not for this image.                          
    /// </summary>  
    private void checkViewScroll(PointF drawPointF)
    {
      // drawPointF is where the centred image's top-left corner would be; it is negative when the
      // image is larger, so negating it gives a bar value that centres the view. Example: view
      // 300, image 500 at rate 1 gives -100, so value 100.
      if (((int)(Image.Height * fViewRateReal)) > ViewSize.Height)// Implied that we need the vertical scroll bar.                         
      {
        VScroll.Visible = true;
        VScroll.iMaximum = (int)(Image.Height * fViewRateReal);
        VScroll.iValue = (int)Math.Round((-drawPointF.Y));

      }
      else
      {
        VScroll.Visible = false;
      }
      if ((Image.Width * fViewRateReal) > ViewSize.Width)  // Implied that we need the horizontal scroll bar. 
      {
        HScroll.Visible = true;
        HScroll.iMaximum = (int)(Image.Width * fViewRateReal);
        HScroll.iValue = (int)Math.Round((-drawPointF.X));
      }
      else
      {
        HScroll.Visible = false;
      }
    }

    /// <summary>
    /// 画像のスクロール量を再計算する
    /// この関数は通常変更時以外は呼ばれない、状況確認の上ビューレー−トを計算しなおす必要がある。
    /// </summary>
    private void checkViewScroll()
    {
      // 画像が存在しない場合は拡大率を再計算する必要が無い
      // 機種関係レスポンスの低下を起こすため
      if (Image == null || Image.PixelFormat == 0)
      {
        VScroll.Visible = false;
        HScroll.Visible = false;
        return;
      }
      if (bManualResize == false)
      {
        return;
      }
      // Records each bar's old value, the middle of its old visible range and its old maximum,
      // before the code below changes them.
      float nVScroll = VScroll.iValue;
      float nVScroll2 = (float)VScroll.iValue + (float)VScroll.Height;
      float nVScroll3 = (nVScroll2 + nVScroll) / 2;
      float nVScroll4 = VScroll.iMaximum;
      float nHScroll = HScroll.iValue;
      float nHScroll2 = (float)HScroll.iValue + (float)HScroll.Width;
      float nHScroll3 = (nHScroll + nHScroll2) / 2;
      float nHScroll4 = HScroll.iMaximum;
      bool bMoveHScrollToLeft = false;
      bool bMoveVScrollToUp = false;
      // A bar is needed when the scaled size exceeds the view, except in Zoom mode; a bar that was
      // hidden is marked so it starts from the middle.
      if (((int)(Image.Height * fViewRateReal)) > ViewSize.Height && this.ePictureBoxSizeMode != PictureBoxSizeMode.Zoom)// Implied that we need the vertical scroll bar.					
      {
        if (VScroll.Visible == false)
        {
          bMoveVScrollToUp = true;
        }
        VScroll.Visible = true;
        VScroll.iMaximum = (int)(Image.Height * fViewRateReal);
        VScroll.setPartsLocation(false);
        isViewRateChange = true;
      }
      else
      {
        // bOtherInput keeps these programmatic changes from repainting; the hidden bar's maximum
        // falls back to the unscaled image size.
        VScroll.bOtherInput = true;
        VScroll.iValue = 0;
        VScroll.iMaximum = Image.Size.Height;
        VScroll.Visible = false;
      }
      if (((int)(Image.Width * fViewRateReal)) > ViewSize.Width && this.ePictureBoxSizeMode != PictureBoxSizeMode.Zoom)
      {
        if (HScroll.Visible == false)
        {
          bMoveHScrollToLeft = true;
        }
        HScroll.Visible = true;
        HScroll.iMaximum = (int)(Image.Width * fViewRateReal);
        HScroll.setPartsLocation(false);

        isViewRateChange = true;
      }
      else
      {
        HScroll.bOtherInput = true;
        HScroll.iValue = 0;
        HScroll.iMaximum = Image.Size.Width;
        HScroll.Visible = false;
      }

      VScroll.bOtherInput = true;
      // Each bar is shortened by the other's thickness when both are visible, so they do not
      // overlap in the corner.
      VScroll.Height = ((HScroll.Visible) ? Height - HScroll.Height : Height) - (m_offsetTop + m_offsetBottom);
      HScroll.bOtherInput = true;
      HScroll.Width = ((VScroll.Visible) ? Width - VScroll.Width : Width) - (m_offsetLeft + m_offsetRight);

      if (isViewRateChange)
      {
        if (VScroll.Visible)
        {
          // A newly shown bar gets half of iMaximum minus iLauretteExtraSize and iLauretteSize.
          if (bMoveVScrollToUp)
          {
            VScroll.bOtherInput = true;
            VScroll.iValue = (int)((VScroll.iMaximum - ((float)VScroll.iLauretteExtraSize + (float)VScroll.iLauretteSize)) * 0.5);
          }
          else
          {
            // Scales the old centre to the new maximum and subtracts half the bar length. Example:
            // old value 100, length 300, maximum 1000 gives centre 250; a new maximum of 2000
            // gives 500 - 150 = 350.
            float nR = (nVScroll3) * (VScroll.iMaximum / (nVScroll4));
            float nK = nR - VScroll.Height / 2f;
            VScroll.bOtherInput = true;
            VScroll.iValue = (int)Math.Round((nK < 0) ? 0 : nK);
          }
        }
        if (HScroll.Visible)
        {
          if (bMoveHScrollToLeft)
          {
            // Same start point for a newly shown horizontal bar, clamped to 0 when the bar is
            // longer than the travel.
            int nT = (int)((HScroll.iMaximum - ((float)HScroll.iLauretteExtraSize + (float)HScroll.iLauretteSize)) * 0.5);
            if (nT < 0)
            {
              nT = 0;
            }
            HScroll.bOtherInput = true;
            HScroll.iValue = nT;
          }
          else
          {
            float nR = (nHScroll3) * (HScroll.iMaximum / (nHScroll4));
            float nK = nR - HScroll.Width / 2f;
            HScroll.bOtherInput = true;
            HScroll.iValue = (int)Math.Round((nK < 0) ? 0 : nK);
          }
        }
      }

      // Syncs the image-pixel offsets with the final bar values so the next draw uses them.
      m_fScrollPosY = (VScroll.Visible) ? VScroll.fValue / fViewRateReal : 0;
      m_fScrollPosX = (HScroll.Visible) ? HScroll.fValue / fViewRateReal : 0;
    }

    /// <summary>
    /// Places the vertical bar against the right margin and the horizontal bar against the bottom
    /// margin, inside the view-mode offsets; a hidden bar is reset to full length.
    /// </summary>
    private void setScrollPosition()
    {
      if (VScroll.Visible)
      {
        VScroll.Location = new Point(Width - VScroll.Width - m_offsetRight, m_offsetTop);
        VScroll.bOtherInput = true;
        VScroll.Height = ((HScroll.Visible) ? Height - HScroll.Height : Height) - (m_offsetTop + m_offsetBottom);
        // One page of scrolling equals the visible part of the image.
        VScroll.iLargeChange = ViewRectangle.Height;
      }
      else
      {
        VScroll.Height = Height;
      }

      if (HScroll.Visible)
      {
        HScroll.Location = new Point(m_offsetLeft, Height - HScroll.Height - m_offsetBottom);
        HScroll.bOtherInput = true;
        HScroll.Width = ((VScroll.Visible) ? Width - VScroll.Width : Width) - (m_offsetLeft + m_offsetRight);
        HScroll.iLargeChange = ViewRectangle.Width;
      }
      else
      {
        HScroll.Width = Width;
      }
    }

    /// <summary>
    /// 画像の倍率を再計算することはない。バックコンデイション表示前の倍率計算を行う。
    /// </summary>
    private void checkViewScrollBase()
    {
      if (Image == null || Image.PixelFormat == 0)
      {
        VScroll.Visible = false;
        HScroll.Visible = false;
        return;
      }
      if (((int)(Image.Height * fViewRateReal)) > ViewSize.Height && this.ePictureBoxSizeMode != PictureBoxSizeMode.Zoom)// Implied that we need the vertical scroll bar.					
      {
        VScroll.Visible = true;
        VScroll.iMaximum = (int)(Image.Height * fViewRateReal);
      }
      else
      {
        VScroll.Visible = false;
      }
      if (((int)(Image.Width * fViewRateReal)) > ViewSize.Width && this.ePictureBoxSizeMode != PictureBoxSizeMode.Zoom)// Implied that we need the horizontal scroll bar.
      {
        HScroll.Visible = true;
        HScroll.iMaximum = (int)(Image.Width * fViewRateReal);
      }
      else
      {
        HScroll.Visible = false;
      }
    }
    /// <summary>
    /// リサイズに連動したオフセットや描画領域を再計算する
    /// </summary>
    protected override void OnSizeChanged(EventArgs e)
    {
      int nOffsetV = 0;
      int nOffsetH = 0;
      base.OnSizeChanged(e);
      // Scroll offsets are read before any layout changes, while the bar values still match the
      // old size.
      if (VScroll.Visible)
      {
        m_fScrollPosY = VScroll.fValue / fViewRateReal;
        nOffsetV = VScroll.Width;
      }

      if (HScroll.Visible)
      {
        m_fScrollPosX = HScroll.fValue / fViewRateReal;
        nOffsetH = HScroll.Height;
      }

      // The first buffer leaves out the visible bars; after that it is rebuilt at full control
      // size whenever its size differs from the control, with a garbage collection between
      // disposing the old one and allocating the new one.
      if (m_imgBuffer == null)
      {
        m_imgBuffer = new Bitmap(Width - nOffsetV, Height - nOffsetH, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
      }
      else if (m_imgBuffer.Width != Width || m_imgBuffer.Height != Height)
      {
        m_imgBuffer.Dispose();
        m_imgBuffer = null;
        LanveNorUtility.garbageCollect();
        m_imgBuffer = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
      }

      // Repaint			
      customPaint();
      // 画像全体かスクロールが必要かはバックコンディション表示モードと共通なので
      checkViewScrollBase();
      if (!m_bIsMainWindow)
      {
        setScrollPosition();
      }
      else
      {
        // m_bScMaxMin skips bar placement for exactly one resize in a main window.
        if (m_bScMaxMin)
        {
          m_bScMaxMin = false;
        }
        else
        {
          setScrollPosition();
        }
      }
    }

    /// <summary>
    /// Needs a non-null Image. Only CenterImage scales the image by fViewRateReal when finding the
    /// starting point; AutoSize, StretchImage and Normal use the unscaled size, and Zoom just hides
    /// both bars.
    /// </summary>
    public void setInitialScrollPoint()
    {
      // The following code compares the size of the client area to the
      // current image size and hides the corresponding scroll bar
      // Initial location of the scroll
      PointF drawPointF = new PointF();
      switch (m_SizeMode)
      {
        case PictureBoxSizeMode.AutoSize:
          drawPointF = new PointF((ViewSize.Width / 2f - (Image.Width / 2f)),
            (ViewSize.Height / 2f - (Image.Height / 2f)));
          checkViewScroll(drawPointF);
          break;
        case PictureBoxSizeMode.CenterImage:
          drawPointF = new PointF((ViewSize.Width / 2f - ((float)(Image.Width * fViewRateReal) / 2f)),
            (ViewSize.Height / 2f - ((float)(Image.Height * fViewRateReal) / 2f)));
          checkViewScroll(drawPointF);
          break;
        case PictureBoxSizeMode.StretchImage:
          drawPointF = new PointF((ViewSize.Width / 2f - (Image.Width / 2f)),
            (ViewSize.Height / 2f - (Image.Height / 2f)));
          checkViewScroll(drawPointF);
          break;
        case PictureBoxSizeMode.Zoom:
          VScroll.Visible = false;
          HScroll.Visible = false;
          break;
        case PictureBoxSizeMode.Normal:
        default:
          drawPointF = new PointF((ViewSize.Width / 2f - (Image.Width / 2f)),
            (ViewSize.Height / 2f - (Image.Height / 2f)));
          checkViewScroll(drawPointF);
          break;
      }
    }

    /// <summary>
    /// Order matters: visibility and maxima first, then the bars' internal layout, then the offsets
    /// taken from their values, then placement and paint.
    /// </summary>
    public void setViewScrollAndPict()
    {
      checkViewScrollBase();
      VScroll.setPartsLocation(false);
      HScroll.setPartsLocation(false);
      m_fScrollPosY = (VScroll.Visible) ? VScroll.fValue / fViewRateReal : 0;
      m_fScrollPosX = (HScroll.Visible) ? HScroll.fValue / fViewRateReal : 0;
      setScrollPosition();

      customPaint();
    }

    public void UpdateScrollBar()
    {
      // Does nothing beyond hiding the bars unless there is an image and bManualResize is true.
      checkViewScroll();
    }

    /// <summary>
    /// Drops the reference without disposing it, unlike assigning null to Image, so the caller
    /// keeps ownership; a main window then shows the no-image message.
    /// </summary>
    public void ClearImage()
    {
      m_Image = null;
      VScroll.Visible = false;
      HScroll.Visible = false;
      m_fMagnificationOfMw = 1.0f;
      customPaint();
    }
    /// <summary>
    /// Subtracts the delta from the vertical bar, or from the horizontal one when no vertical bar
    /// is shown. Example: delta 120 on fValue 300 gives 180, so a positive delta scrolls up or
    /// left.
    /// </summary>
    public void ScrollFromMouseWheel(int nDelta)
    {
      if (VScroll.Visible)
      {
        float a = VScroll.fValue;
        a = a - nDelta;
        VScroll.fValue = a;
      }
      else if (HScroll.Visible)
      {
        float a = HScroll.fValue;
        a = a - nDelta;
        HScroll.fValue = a;
      }
    }

    /// <summary>
    /// Calls nest; each must be matched by ResumePaint, which does not repaint itself, so callers
    /// refresh afterwards. The count is never clamped, so a negative count also blocks painting.
    /// </summary>
    public void SuspendPaint()
    {
      m_rendererSuspendCount++;
    }

    public void ResumePaint()
    {
      m_rendererSuspendCount--;
    }

    /// <summary>
    /// Hooked to DoubleClick in InitializeComponent; it does nothing.
    /// </summary>
    private void CtmPictureBox_DoubleClick(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// base.Dispose also disposes the child controls, including both scroll bars.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Both bars start hidden; their anchors keep them on the right and bottom edges, and their
    /// designer positions and sizes are replaced by setScrollPosition.
    /// </summary>
    private void InitializeComponent()
    {
      this.VScroll = new CtmVScrollBar();
      this.HScroll = new CtmHScrollBar();
      this.SuspendLayout();
      // 
      // VScroll
      // 
      this.VScroll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.VScroll.BackColor = Color.Transparent;
      this.VScroll.bOtherInput = false;
      this.VScroll.fValue = 0F;
      this.VScroll.iLargeChange = 0;
      this.VScroll.iLauretteSize = 40;
      this.VScroll.iMaximum = 600;
      this.VScroll.iMinimum = 0;
      this.VScroll.iSmallChange = 1;
      this.VScroll.iValue = 0;
      this.VScroll.Location = new Point(345, 0);
      this.VScroll.MinimumSize = new Size(13, 50);
      this.VScroll.Name = "VScroll";
      this.VScroll.ScrollControl = null;
      this.VScroll.Size = new Size(14, 168);
      this.VScroll.TabIndex = 1;
      this.VScroll.Visible = false;
      // 
      // HScroll
      // 
      this.HScroll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.HScroll.BackColor = Color.Transparent;
      this.HScroll.bOtherInput = false;
      this.HScroll.fValue = 0F;
      this.HScroll.iLargeChange = 0;
      this.HScroll.iLauretteSize = 48;
      this.HScroll.iMaximum = 600;
      this.HScroll.iMinimum = 0;
      this.HScroll.iSmallChange = 1;
      this.HScroll.iValue = 0;
      this.HScroll.Location = new Point(0, 370);
      this.HScroll.MinimumSize = new Size(50, 14);
      this.HScroll.Name = "HScroll";
      this.HScroll.ScrollControl = null;
      this.HScroll.Size = new Size(184, 14);
      this.HScroll.TabIndex = 0;
      this.HScroll.Visible = false;
      // 
      // CtmPictureBox
      // 
      this.BackColor = Color.Gray;
      this.Controls.Add(this.VScroll);
      this.Controls.Add(this.HScroll);
      // customPaint draws the image after the base WM_PAINT; a double buffer of the empty OnPaint,
      // blitted under Mono after it, would cover the image with black.
      this.DoubleBuffered = false;
      this.Name = "CtmPictureBox";
      this.Size = new Size(359, 384);
      this.DoubleClick += new EventHandler(this.CtmPictureBox_DoubleClick);
      this.ResumeLayout(false);
    }
  }
}
