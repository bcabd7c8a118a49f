/*
 * Shows a UIImage inside a scroll view on Apple platforms, with zoom, fit-to-frame, hover cursors
 * and a context menu. Setting Image records the unzoomed pixel size, puts a CALayer holding the
 * bitmap on the image view's native view, and then calls updateFrame, which either derives a fit
 * magnification or sizes the content. Assigning Magnification runs Zoom, which rescales the image
 * view and its layers and computes a ScrollPoint that keeps the visible centre in place. Touch
 * handlers turn press, drag and release into PictDragged and PictOneClick, and scrolling raises
 * DispRectUpdated. Most members read m_PixelsSize, m_magnification and m_bFitIn, and sizes mean
 * nothing until m_PixelsSize is non-zero.
 */
using fNum = System.Runtime.InteropServices.NFloat;
using fPoint = System.Runtime.InteropServices.NFloat;
using fRect = System.Runtime.InteropServices.NFloat;
using fSize = System.Runtime.InteropServices.NFloat;
using cfRect = CoreGraphics.CGRect;
using cfPoint = CoreGraphics.CGPoint;
using cfSize = CoreGraphics.CGSize;
using cpInt = System.Int32;
using LanveNor.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using System.Runtime.CompilerServices;
using Microsoft.Maui;
using UIKit;
using CoreAnimation;
using AppKit;

namespace LanveNor.Ui.Control;
public partial class CtmPictureBoxMw : ContentView {
  /// <summary>
  /// Supplies the context menu. AwakeFromNib creates it, and it must be non-null before
  /// SetContextMenu will attach any interaction.
  /// </summary>
  public CtmPictureBoxMwMenuDelegate HandleContextMenu;
  /// <summary>
  /// Cached menu. Once it is non-null, SetContextMenu returns at once, so interactions are attached
  /// only on the first call.
  /// </summary>
  UIMenu mContextMenu = null;
  /// <summary>
  /// True between MouseDown and MouseUp. It picks the grabbing or open-hand cursor and is required
  /// for MouseUp to raise a click.
  /// </summary>
  bool m_bMouseDown = false;
  bool m_eLoupeLockMode = false;
  /// <summary>
  /// Set once the pointer leaves the press point. It blocks the click on release, and MouseUp
  /// clears it.
  /// </summary>
  bool bDragged = false;
  /// <summary>
  /// Press point from MouseDown. It is not moved during a drag, so every PictDragged pairs the
  /// current point with the original press point.
  /// </summary>
  Microsoft.Maui.Graphics.Point m_ptOld;
  public bool isCtmPictureBoxMw { get; set; }
  public bool isSelectedPictureBox { get; set; }
  /// <summary>
  /// Second switch next to FitIn. updateFrame recomputes a fit magnification only when both are
  /// true, and Zoom skips its scroll target when this is set.
  /// </summary>
  public bool IsFitIn { get; set; }
  public bool eLoupeLockMode { get => m_eLoupeLockMode; set => m_eLoupeLockMode = value; }

  /// <summary>
  /// The setter shrinks the scroll view by twice the new thickness. For example, a 400x300 frame
  /// with thickness 2 gives 396x296, because BorderThin is read back after the stroke is assigned.
  /// </summary>
  public double BorderThin {
    get => BorderType.StrokeThickness;
    set {
      BorderType.StrokeThickness = value;
      Microsoft.Maui.Graphics.Rect rect = Frame;
      rect.Width -= BorderThin * 2;
      rect.Height -= BorderThin * 2;
      EnclosingScrollView.Frame = rect;
      AbsLayout.SetLayoutBounds(EnclosingScrollView, rect);
    }
  }

  /// <summary>
  /// Builds the picture context menu on demand. UIKit calls GetConfigurationForMenu, and its
  /// provider callback builds a fresh UIMenu from these items.
  /// </summary>
  public class CtmPictureBoxMwMenuDelegate : UIContextMenuInteractionDelegate {
    MenuMemberItem mThumbDispSameSize = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.PictureBoxSameSizeStr, "pictBoxSameSize:");
    MenuMemberItem mThumbDisp0500 = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.PictureBoxZoom0500Str, "pictBoxZoom0500:");
    MenuMemberItem mThumbDisp0250 = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.PictureBoxZoom0250Str, "pictBoxZoom0250:");
    MenuMemberItem mThumbDisp0125 = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.PictureBoxZoom0125Str, "pictBoxZoom0125:");
    MenuMemberItem mThumbDispFitIn = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.PictureBoxFitInStr, "pictBoxFitIn:");
    /// <summary>
    /// Carries the same selector string as mThumbDispSameSize, so choosing the 100% entry sends the
    /// same action message as same-size.
    /// </summary>
    MenuMemberItem mThumbDisp0100 = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.PictureBoxZoom0100Str, "pictBoxSameSize:");
    MenuMemberItem mThumbDisp2000 = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.PistureBoxZoom2000Str, "pictBoxZoom2000:");
    MenuMemberItem mThumbDisp4000 = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.PictureBoxZoom4000Str, "pictBoxZoom4000:");

    /// <summary>
    /// The menu holds only the six items added here, in the order added, so reordering the Add
    /// calls reorders the menu. The argument is not read, which is why SetContextMenu can pass
    /// null.
    /// </summary>
    public UIMenu HandleGetContextMenuPictureBoxMw(UIMenuElement[] suggestedActions) {
      List<MenuMemberItem> mPictureContextMenuItems = new();
      mPictureContextMenuItems.Add(mThumbDisp0250);
      mPictureContextMenuItems.Add(mThumbDisp0500);
      mPictureContextMenuItems.Add(mThumbDisp0100);
      mPictureContextMenuItems.Add(mThumbDisp2000);
      mPictureContextMenuItems.Add(mThumbDisp4000);
      mPictureContextMenuItems.Add(mThumbDispFitIn);
      // An empty title gives an untitled menu. The list is cleared afterwards, once GetUIMenu has
      // consumed it.
      UIMenu instance = MenuMemberItem.GetUIMenu("", mPictureContextMenuItems);
      mPictureContextMenuItems.Clear();
      mPictureContextMenuItems = null;

      var object2 = UIApplication.SharedApplication.Delegate;
      return instance;
    }

    /// <summary>
    /// Passes no identifier and no preview provider, so the menu comes solely from the action
    /// provider each time it opens.
    /// </summary>
    public override UIContextMenuConfiguration GetConfigurationForMenu(UIContextMenuInteraction interaction, cfPoint location) {
      return UIContextMenuConfiguration.Create(null, null, HandleGetContextMenuPictureBoxMw);
    }
  }

  /// <summary>
  /// Holds the image and size for imageView. Draw paints nothing, because the visible pixels come
  /// from the CALayer added in the Image setter. Whether Image is null serves as the "has an image"
  /// test in updateFrame, updatedScrollViewFrameSize and clearImage.
  /// </summary>
  private class GraphicsDrawable : IDrawable {
    public IImage Image;
    float Width;
    float Height;
    public Microsoft.Maui.Graphics.Size Size {
      set {
        Width = (float)value.Width;
        Height = (float)value.Height;
      }
    }
    public void Draw(ICanvas canvas, RectF dirtyRect) {
    }
  }

  /// <summary>
  /// Identity mapping: touch points are used as reported by imageView.
  /// </summary>
  public Microsoft.Maui.Graphics.Point ConvertPointFromView(Microsoft.Maui.Graphics.Point pt) {
    return pt;
  }

  /// <summary>
  /// Dereferences Handler.PlatformView on this control, imageView and the scroll view, so it only
  /// works once handlers exist. OnHandlerChanged calls it through AwakeFromNib.
  /// </summary>
  public void SetContextMenu() {    //! コンテキストメニュー実行のために必ず登録
    if (mContextMenu != null) return;
    if (HandleContextMenu != null) {
      UIContextMenuInteraction contextMenues = new UIContextMenuInteraction(HandleContextMenu);
      (Handler.PlatformView as UIView).AddInteraction(contextMenues);
      (imageView.Handler.PlatformView as UIView).AddInteraction(contextMenues);
      UIContextMenuInteraction contextMenues2 = new UIContextMenuInteraction(HandleContextMenu);
      (EnclosingScrollView.Handler.PlatformView as UIView).AddInteraction(contextMenues2);
      // Storing the built menu marks registration as done for later calls.
      mContextMenu = HandleContextMenu.HandleGetContextMenuPictureBoxMw(null);
    }
  }

  public bool IsFlipped { get => false; }
  /// <summary>
  /// Once the current point differs from the press point, bDragged stays true until MouseUp. Pan
  /// events go out only while HasMargin is false, that is, when the scaled image does not fit
  /// inside the viewport on both axes.
  /// </summary>
  public void MouseDragged(object sender, TouchEventArgs evt) {
    Microsoft.Maui.Graphics.Point curPoint = ConvertPointFromView(evt.Touches[0]);
    if (m_ptOld != curPoint) bDragged = true;
    if (PictDragged != null && !HasMargin && bDragged) {
      PictDraggedEventArgs ee = new(curPoint, m_ptOld);
      PictDragged(this, ee);
    };
    SetCursor(sender, evt);
  }
  /// <summary>
  /// Starts a press. The recorded point is what later drags and the click test compare against.
  /// </summary>
  public void MouseDown(object sender, Microsoft.Maui.Controls.TouchEventArgs evt) {
    m_ptOld = ConvertPointFromView(evt.Touches[0]);
    m_bMouseDown = true;
    SetCursor(sender, evt);
  }
  public void MouseUp(object sender, Microsoft.Maui.Controls.TouchEventArgs evt) {
    // A click needs exactly one touch, no drag since the press, a recorded press, and a
    // subscriber.
    if (evt.Touches.Count() == 1 && bDragged == false && m_bMouseDown == true && PictOneClick != null) {
      PictClickEventArgs ee = new(evt.Touches[0]);
      PictOneClick(this, ee);
    }
    bDragged = false;
    m_bMouseDown = false;
    SetCursor(sender, evt);
  }

  /// <summary>
  /// Plain tap events carry no position, so the click is reported at Point.Zero.
  /// </summary>
  public void OnTapped(object sender, EventArgs evt) {
    if (PictOneClick != null) {
      PictClickEventArgs ee = new(Microsoft.Maui.Graphics.Point.Zero);
      PictOneClick(this, ee);
    }
  }

  /// <summary>
  /// Hover ended: goes back to the arrow by pushing it onto the cursor stack.
  /// </summary>
  public void ResetCursor(object sender, EventArgs evt) {
    NSCursor.ArrowCursor.Push();
  }

  /// <summary>
  /// Changes nothing in loupe-lock mode. Otherwise it shows loupe-plus when fitted or when the
  /// image has margins, else a grabbing hand while pressed and an open palm when not. A cursor is
  /// pushed only if it differs from the current one, so repeated hover events do not stack
  /// duplicates.
  /// </summary>
  public void SetCursor(object sender, EventArgs evt) {
    NSCursor c = null;
    bool bUpdate = false;
    if (!eLoupeLockMode) {
      var sv = EnclosingScrollView;
      if (FitIn) {
        c = CursorManager.getInstance().curLoupePlus;
        bUpdate = true;
      }
      else if (HasMargin) {
        c = CursorManager.getInstance().curLoupePlus;
        bUpdate = true;
      }
      else {
        c = m_bMouseDown ? CursorManager.getInstance().curHandGraps : CursorManager.getInstance().curHandPalm;
        bUpdate = true;
      }
    }
    if (!bUpdate) return;
    if (c != null && c != NSCursor.CurrentCursor) c.Push();
  }

  /// <summary>
  /// When false, the next Scrolled event skips DispRectUpdated and re-arms the flag, letting a
  /// caller make exactly one scroll silent.
  /// </summary>
  public bool ScrollNotice = true;
  /// <summary>
  /// (-1,-1) marks ScrollPoint as holding no pending target. Initialize and every Scrolled event
  /// reset it to this.
  /// </summary>
  readonly Microsoft.Maui.Graphics.Point InitPoint = new Microsoft.Maui.Graphics.Point(-1, -1);

  public CtmPictureBoxMw() {
    InitializeComponent();
    Initialize();
  }

  /// <summary>
  /// Sets the default zoom state before wiring any events, so handlers never see a stale
  /// magnification. Subscriptions happen only here, once per instance.
  /// </summary>
  private void Initialize() {
    m_bFitIn = false;
    m_magnification = 1f;
    m_PixelsSize = Microsoft.Maui.Graphics.Size.Zero;
    BorderType.StrokeThickness = 0;
    // The handler change is where platform views first exist, which the context-menu setup needs.
    HandlerChanged += OnHandlerChanged;
    EnclosingScrollView.Orientation = ScrollOrientation.Both;
    EnclosingScrollView.Scrolled += OnScrolled;
    EnclosingScrollView.SizeChanged += EnclosingScrollView_SizeChanged;
    imageView.Drawable = new GraphicsDrawable();
    imageView.DragInteraction += MouseDragged;
    imageView.StartInteraction += MouseDown;
    imageView.EndInteraction += MouseUp;
    imageView.StartHoverInteraction += SetCursor;
    imageView.MoveHoverInteraction += SetCursor;
    imageView.EndHoverInteraction += ResetCursor;
    imageView.BackgroundColor = Microsoft.Maui.Graphics.Color.FromArgb("#00000000");
    ScrollPoint = InitPoint;
  }

  /// <summary>
  /// Flashes the scroll indicators on a later dispatcher pass, after the size change has been laid
  /// out.
  /// </summary>
  private void EnclosingScrollView_SizeChanged(object sender, EventArgs e) {
    Dispatcher.Dispatch(() => {
      NSUtility.FlashScrollIndicators(EnclosingScrollView);
    });
  }

  public void OnHandlerChanged(object sender, EventArgs evt) {
    AwakeFromNib();
  }

  /// <summary>
  /// Logs the offset, notifies listeners unless one silent scroll was requested, and clears any
  /// pending scroll target.
  /// </summary>
  private void OnScrolled(object sender, ScrolledEventArgs evt) {
    Console.WriteLine($"X:{evt.ScrollX} Y:{evt.ScrollY}");
    if (ScrollNotice) DispatchDispRectUpdated(); else ScrollNotice = true;
    ScrollPoint = InitPoint;
  }

  /// <summary>
  /// Keeps the scroll view inset by the border, then reapplies the zoom rules. In fit mode it
  /// recomputes and announces the magnification; otherwise it only resizes the content.
  /// FrameChanged fires after either path.
  /// </summary>
  private void OnSizeChanged(object sender, EventArgs evt) {
    if (sender is ContentView cv) {
      Microsoft.Maui.Graphics.Rect rect = cv.Frame;
      rect.Width -= BorderThin * 2;
      rect.Height -= BorderThin * 2;
      EnclosingScrollView.Frame = rect;
      AbsLayout.SetLayoutBounds(EnclosingScrollView, rect);
      // With no known pixel size, ContentScale4ScrollFrame would divide by zero and give a
      // non-finite scale, so the zoom work is skipped.
      if (m_PixelsSize == Microsoft.Maui.Graphics.Size.Zero) return;
      if (m_bFitIn) {
        Magnification = ContentScale4ScrollFrame();
        MagnificationChanged?.Invoke(this, null);
      } else {
        updatedScrollViewFrameSize();
      }
      FrameChanged?.Invoke(this, null);
      Dispatcher.Dispatch(() => {
        NSUtility.FlashScrollIndicators(EnclosingScrollView);
      });
    }
  }

  /// <summary>
  /// Image saved by SetCompareImage so SetOrgImage can bring it back. m_orgPixelsSize is the
  /// unzoomed size that goes with it.
  /// </summary>
  UIImage m_orgImage = null;
  public UIImage orgImage { get => m_orgImage; }

  Microsoft.Maui.Graphics.Size m_orgPixelsSize = Microsoft.Maui.Graphics.Size.Zero;
  public Microsoft.Maui.Graphics.Size orgPixelsSize { get => m_orgPixelsSize; }
  CtmListViewItem m_listViewItem = null;
  public CtmListViewItem listViewItem { get => m_listViewItem; set => m_listViewItem = value; }

  private void InitializeController() {
    m_PixelsSize = Microsoft.Maui.Graphics.Size.Zero;
  }
  /// <summary>
  /// Replaces the menu delegate on every handler change. Because mContextMenu is cached, only the
  /// first call attaches interactions.
  /// </summary>
  public void AwakeFromNib() {
    HandleContextMenu = new CtmPictureBoxMwMenuDelegate();
    SetContextMenu();
  }

  protected void Dispose(bool disposing) {
  }
  /// <summary>
  /// オブザーバー追加
  /// </summary>
  public void AddObservers() {
  }
  /// <summary>
  //! オブザーバー削除
  /// </summary>
  public void RemoveObservers() {
  }
  public void InitScrollView() {
    var sv = EnclosingScrollView;
  }
  UIImage m_Image = null;
  /// <summary>
  /// Pixel size is taken from the image only while m_PixelsSize is Zero. A caller showing an image
  /// of a different size must first reset PixelSize, as SetCompareImage does, or set it explicitly,
  /// as SetOrgImage does. For null, pixelsSizeOfImage falls back to imageView's current size.
  /// </summary>
  public UIImage Image {
    get => m_Image;
    set {
      m_Image = value;
      if (m_PixelsSize == Microsoft.Maui.Graphics.Size.Zero) m_PixelsSize = pixelsSizeOfImage(value);
      if (value != null) {
        (imageView.Drawable as GraphicsDrawable).Image = new Microsoft.Maui.Graphics.Platform.PlatformImage(value);
        (imageView.Drawable as GraphicsDrawable).Size = m_PixelsSize;
      } else {
        (imageView.Drawable as GraphicsDrawable).Image = null;
        // For a null image, clears every sublayer from the native view so the old bitmap stops
        // showing.
        var src = imageView.Handler.PlatformView as UIView;
        if (src != null && src.Layer.Sublayers != null) {
          foreach (var ll in src.Layer.Sublayers) {
            ll.RemoveFromSuperLayer();
            ll.Dispose();
          }
        }
      }

      // Strips the old layers before adding one, so a non-null image ends with a single bitmap
      // layer whenever the native view exists.
      var view = imageView.Handler.PlatformView as UIView;
      if (view != null) {
        if (view.Layer.Sublayers != null) {
          foreach (var ll in view.Layer.Sublayers) {
            ll.RemoveFromSuperLayer();
            ll.Dispose();
          }
        }
        if (value != null) {
          CALayer layer = new CALayer();
          layer.Contents = value.CGImage;
          layer.AllowsEdgeAntialiasing = false;
          // The layer starts at the unzoomed pixel size. Zoom and updatedScrollViewFrameSize later
          // resize every sublayer to the scaled frame.
          layer.Frame = new cfRect(cfPoint.Empty, (cfSize)m_PixelsSize);
          view.Layer.AddSublayer(layer);
        }
      }
      // Sets the image view to the unzoomed size, then lets updateFrame apply fit or content
      // sizing on top of it.
      imageView.Frame = new Microsoft.Maui.Graphics.Rect(Microsoft.Maui.Graphics.Point.Zero, m_PixelsSize);
      imageView.WidthRequest = m_PixelsSize.Width;
      imageView.HeightRequest = m_PixelsSize.Height;
      updateFrame();
      imageView.Invalidate();
    }
  }
  /// <summary>
  /// Draws the current image centred on a canvas of srcSize, saves the current image and size as
  /// the original, and shows the composite. A scale of 0 makes the context use the main screen's
  /// scale.
  /// </summary>
  public void SetCompareImage(Microsoft.Maui.Graphics.Size srcSize) {
    if (m_orgImage != null) {
      m_orgImage?.Dispose();
      m_orgImage = null;
    }
    m_orgImage = new UIImage(Image.CGImage);
    m_orgPixelsSize = new Microsoft.Maui.Graphics.Size(m_PixelsSize.Width, m_PixelsSize.Height);
    UIGraphics.BeginImageContextWithOptions(new cfSize(srcSize.Width, srcSize.Height), false, 0f);
    // The offset is half the size difference. For example, srcSize 200x100 with a 100x50 image
    // draws at (50,25); a larger image gets a negative offset.
    cfPoint src = new cfPoint((fNum)((srcSize.Width - m_PixelsSize.Width) / 2f), (fNum)((srcSize.Height - m_PixelsSize.Height) / 2f));
    Image.Draw(src, CoreGraphics.CGBlendMode.Overlay, 1f);
    UIImage Img = UIGraphics.GetImageFromCurrentImageContext();
    UIGraphics.EndImageContext();
    if (m_orgImage != null) {
      m_orgImage?.Dispose();
      m_orgImage = null;
    }
    m_orgImage = new UIImage(Image.CGImage);
    m_orgPixelsSize = new Microsoft.Maui.Graphics.Size(m_PixelsSize.Width, m_PixelsSize.Height);
    // Cleared so the Image setter measures the new composite instead of keeping the old size.
    m_PixelsSize = Microsoft.Maui.Graphics.Size.Zero;
    Image = Img;
    Img = null;
  }
  /// <summary>
  /// No-op if nothing is saved. The size is set before Image because the setter measures only when
  /// the size is Zero, and the saved copy is forgotten once restored.
  /// </summary>
  public void SetOrgImage() {
    if (m_orgImage == null) return;
    m_PixelsSize = m_orgPixelsSize;
    Image = m_orgImage;
    m_orgImage = null;
    m_orgPixelsSize = Microsoft.Maui.Graphics.Size.Zero;
  }
  float m_magnification = 1f;
  /// <summary>
  /// Zoom runs before m_magnification is updated, because it divides by the old value. A zero value
  /// skips Zoom and only logs, yet is still stored. ScrollAfterMagnification returns to true after
  /// each assignment, so setting it false affects only the next one.
  /// </summary>
  public float Magnification {
    get => m_magnification;
    set {
      if (value != 0) Zoom(value, ScrollAfterMagnification); else Console.WriteLine("Assert");
      ScrollAfterMagnification = true;
      m_magnification = value;
      if (m_bFitIn) m_fFitMagn = m_magnification;
      updatedScrollViewFrameSize();
      var window = Window;
    }
  }
  /// <summary>
  /// Zooms to 100% without scrolling and stores the value directly. This bypasses the setter, so
  /// there is no frame update and no fit-mode bookkeeping.
  /// </summary>
  public void ResetMagnification() {
    Zoom(1.0f,false);
    m_magnification = 1.0f;
  }
  /// <summary>
  /// Returns the fit scale whether or not fit mode is on.
  /// </summary>
  public float getRatioMagnification() {
    return ContentScale4ScrollFrame();
  }
  public bool RulersVisible {
    get => EnclosingScrollView == null && false;
    set {
      if (EnclosingScrollView != null) updateFrame();
  }}
  CoreGraphics.CGPoint m_nowPoint;
  public CoreGraphics.CGPoint nowPoint {
    get => m_nowPoint;
    set => m_nowPoint = value;
  }
  /// <summary>
  /// Last magnification assigned while fit mode was on.
  /// </summary>
  float m_fFitMagn = 1.0f;
  bool m_bFitIn = false;
  /// <summary>
  /// Hides both scroll bars in fit mode and restores the default visibility otherwise, then
  /// reapplies the frame rules.
  /// </summary>
  public bool FitIn {
    get => m_bFitIn;
    set {
      m_bFitIn = value;
      var sv = EnclosingScrollView;
      if (sv != null && m_bFitIn) {
        sv.VerticalScrollBarVisibility = Microsoft.Maui.ScrollBarVisibility.Never;
        sv.HorizontalScrollBarVisibility = Microsoft.Maui.ScrollBarVisibility.Never;
      }
      else if (sv != null && !m_bFitIn) {
        sv.HorizontalScrollBarVisibility = Microsoft.Maui.ScrollBarVisibility.Default;
        sv.VerticalScrollBarVisibility = Microsoft.Maui.ScrollBarVisibility.Default;
      }
      updateFrame();
    }
  }
  /// <summary>
  /// フレームの更新
  /// </summary>
  private void updateFrame() {
    // Does nothing without an image. When both fit switches are on, it assigns the fit scale
    // inside a CATransaction with actions disabled, so the layer frame changes apply without
    // implicit animation. Otherwise it only resizes the content and announces the magnification.
    if ((imageView.Drawable as GraphicsDrawable)?.Image == null) return;
    if (m_bFitIn && IsFitIn) {
      var newMagnification = ContentScale4ScrollFrame();
      CoreAnimation.CATransaction.Begin();
      CoreAnimation.CATransaction.DisableActions = true;
      {
        Magnification = newMagnification;
        MagnificationChanged?.Invoke(this, null);
      }
      CoreAnimation.CATransaction.Commit();
    } else {
      updatedScrollViewFrameSize();
      MagnificationChanged?.Invoke(this, null);
    }
    var window = Window;
  }

  /// <summary>
  /// Reports the scaled image size and the part shown. If the image fits, the rect is the whole
  /// image at the origin: 100x80 at 1x in a 150x150 frame gives (0,0,100,80). If it overflows, the
  /// rect is the scroll offset plus the frame size: 200x200 in a 150x150 frame gives
  /// (ScrollX,ScrollY,150,150).
  /// </summary>
  public void DispatchDispRectUpdated() {
    var sv = EnclosingScrollView;
    if (DispRectUpdated != null) {
      Microsoft.Maui.Graphics.Size ss = ContentSize4ScrollFrame(Magnification);
      Microsoft.Maui.Graphics.Size szz = GetImageSize(Magnification);
      var rect = new Microsoft.Maui.Graphics.Rect(Microsoft.Maui.Graphics.Point.Zero, szz);
      if (szz.Width > ss.Width || szz.Height > ss.Height)
        rect = new Microsoft.Maui.Graphics.Rect(new Microsoft.Maui.Graphics.Point(sv.ScrollX, sv.ScrollY), ss);
      if (sv.ScrollX > sv.ContentSize.Width || sv.ScrollY > sv.ContentSize.Height) return;     //! ゴミを掴んだのか？
      DispRectUpdated(this, new DispRectUpdatedEventArgs((cfSize)szz, (cfRect)rect));
    }
  }

  /// <summary>
  /// UIImage.Size is in points. With no image, the current view size is used instead.
  /// </summary>
  private Microsoft.Maui.Graphics.Size pixelsSizeOfImage(UIImage image) {
    Microsoft.Maui.Graphics.Size ss = Microsoft.Maui.Graphics.Size.Zero;
    if (image != null) {
      ss = new Microsoft.Maui.Graphics.Size(image.Size.Width, image.Size.Height);
    } else {
      ss = new Microsoft.Maui.Graphics.Size(imageView.Width, imageView.Height);
    }
    return ss;
  }
  /// <summary>
  /// 倍率を画像のサイズを返す
  /// </summary>
  /// <param name="magnification"></param>
  /// <returns></returns>
  public Microsoft.Maui.Graphics.Size GetImageSize(float magnification) {
    Microsoft.Maui.Graphics.Size ss = new Microsoft.Maui.Graphics.Size(m_PixelsSize.Width * magnification, m_PixelsSize.Height * magnification);
    ss.Width = (float)Math.Round(ss.Width);
    ss.Height = (float)Math.Round(ss.Height);
    return ss;
  }

  /// <summary>
  /// 枠のサイズに合わせるスケール
  /// </summary>
  /// <returns></returns>
  private float ContentScale4ScrollFrame() {
    Microsoft.Maui.Graphics.Size szz = EnclosingScrollView.Frame.Size;
    Microsoft.Maui.Graphics.Size sz = szz;
    return Math.Min((float)sz.Height/(float)m_PixelsSize.Height, (float)sz.Width/(float)m_PixelsSize.Width);
  }
  /// <summary>
  /// 倍率から枠にIn/Outボタンやスクロールバーなどが含む面積
  /// </summary>
  /// <param name="magnification"></param>
  /// <returns></returns>
  public Microsoft.Maui.Graphics.Size ContentSize4ScrollFrame( float magnification ) {
    Microsoft.Maui.Graphics.Size contentSize = EnclosingScrollView.Frame.Size;
    Microsoft.Maui.Graphics.Size szz = GetImageSize(magnification);
    var _ = szz.Width > contentSize.Width ? szz.Width : contentSize.Width;
    var __ = szz.Height > contentSize.Height ? szz.Height : contentSize.Height;
    return contentSize;
  }

  /// <summary>
  /// フレームの更新
  /// </summary>
  private void updatedScrollViewFrameSize() {
    var sv = EnclosingScrollView;
    if (sv == null || (imageView.Drawable as GraphicsDrawable)?.Image == null) return;
    Microsoft.Maui.Graphics.Size contentSize = ContentSize4ScrollFrame(Magnification);
    Microsoft.Maui.Graphics.Size imgSize = GetImageSize(Magnification);
    Microsoft.Maui.Graphics.Rect frame = new(Microsoft.Maui.Graphics.Point.Zero, new Microsoft.Maui.Graphics.Size(
      contentSize.Width > imgSize.Width ? contentSize.Width : imgSize.Width,
      contentSize.Height > imgSize.Height ? contentSize.Height : imgSize.Height
    ));
    if (m_bFitIn) {
      frame = new Microsoft.Maui.Graphics.Rect((frame.Width - imgSize.Width) / 2, (frame.Height - imgSize.Height) / 2, imgSize.Width, imgSize.Height);

      imageView.Frame = frame;
      imageView.WidthRequest = frame.Width;
      imageView.HeightRequest = frame.Height;
      imageView.Invalidate();
      var view = imageView.Handler.PlatformView as UIView;
      if (view != null && view.Layer.Sublayers != null)
        foreach (var ll in view.Layer.Sublayers)
          ll.Frame = (cfRect)new Microsoft.Maui.Graphics.Rect(Microsoft.Maui.Graphics.Point.Zero, frame.Size);
    }
  }
  /// <summary>
  /// Resizes this control to the scroll view's current size, starting at the origin.
  /// </summary>
  public void updatedScrollViewNoImageFrameSize() {
    var sv = EnclosingScrollView;
    if (sv == null) return;
    Frame = new Microsoft.Maui.Graphics.Rect(Microsoft.Maui.Graphics.Point.Zero, new Microsoft.Maui.Graphics.Size(sv.Width, sv.Height));
  }
  public bool ScrollAfterMagnification { get; set; } = true;
  /// <summary>
  /// Returns early when the magnification is unchanged. Otherwise it finds the visible centre in
  /// content coordinates, recovers the unzoomed frame by dividing by the old magnification, and
  /// scales by the new one. It then resizes the view and its layers without animation and stores a
  /// scroll target in ScrollPoint instead of scrolling.
  /// </summary>
  private void Zoom(float newMagnification, bool scrollAfterZoom = true,
    [CallerMemberName] string memberName = "",
    [CallerFilePath] string filePath = "",
    [CallerLineNumber] int lineNumber = 0) {
    if (Magnification == newMagnification) return;
    var sv = EnclosingScrollView;
    var visibleRect = new Microsoft.Maui.Graphics.Rect(sv.ScrollX, sv.ScrollY, sv.Width, sv.Height);
    fRect x = (fNum)(visibleRect.X + (fNum)(visibleRect.Width / 2.0));
    fRect y = (fNum)(visibleRect.Y + (fNum)(visibleRect.Height / 2.0));
    fNum wz = (fNum)(PixelSize.Width * Magnification);
    fNum hz = (fNum)(PixelSize.Height * Magnification);
    // When the scaled image is narrower than the viewport, the centre moves back by half the
    // margin. For example, a 400 viewport with a 200 image gives 200 - 100 = 100, the image's own
    // centre.
    if (visibleRect.Width > wz) x = x - (fNum)((float)(visibleRect.Width - wz) / 2.0);
    if (visibleRect.Height > hz) y = y - (fNum)((float)(visibleRect.Height - hz) / 2.0);

    var aaa = imageView.Frame;
    var rat = 1 / m_magnification;
    aaa = new Microsoft.Maui.Graphics.Rect(new Microsoft.Maui.Graphics.Point(aaa.X * rat, aaa.Y * rat), new Microsoft.Maui.Graphics.Size(aaa.Width * rat, aaa.Height * rat));
    var view = imageView.Handler.PlatformView as UIView;
    aaa = new Microsoft.Maui.Graphics.Rect(aaa.Location, setRectWidth(aaa,newMagnification * (float)aaa.Width));
    aaa = new Microsoft.Maui.Graphics.Rect(aaa.Location, setRectHeight(aaa,newMagnification * (float)aaa.Height));
    imageView.Frame = new Microsoft.Maui.Graphics.Rect(Microsoft.Maui.Graphics.Point.Zero, aaa.Size);
    imageView.WidthRequest = aaa.Size.Width;
    imageView.HeightRequest = aaa.Size.Height;
    imageView.Invalidate();
    fNum x_o, y_o;
    if (view != null) {
      if (view.Layer?.Sublayers != null) {
        CoreAnimation.CATransaction.Begin();
        CoreAnimation.CATransaction.DisableActions = true;
        foreach (var ll in view.Layer.Sublayers) {
          ll.Frame = (cfRect)new Microsoft.Maui.Graphics.Rect(Microsoft.Maui.Graphics.Point.Zero, aaa.Size);
        }
        CoreAnimation.CATransaction.Commit();
      }
    }
    // With scrolling off, or with IsFitIn set, the layout is updated but ScrollPoint is left as it
    // was.
    if (!scrollAfterZoom) return;
    if (IsFitIn) return;
    // Scales the centre by new/old and subtracts half the viewport. For example, a 400x300
    // viewport at (200,100) going from 1x to 2x has centre (400,250), which becomes (800,500) and
    // then the offset (600,350).
    x_o = (fNum)((double)(x / (fNum)m_magnification * (fNum)newMagnification) - visibleRect.Width / 2.0);
    y_o = (fNum)((double)(y / (fNum)m_magnification * (fNum)newMagnification) - visibleRect.Height / 2.0);
    // An axis whose content fits the viewport gets offset 0, and negative offsets are clamped to
    // 0.
    if (visibleRect.Width > aaa.Width) x_o = (fNum)0;
    if (visibleRect.Height > aaa.Height) y_o = (fNum)0;
    if (x_o < (fNum)0) x_o = (fNum)0;
    if (y_o < (fNum)0) y_o = (fNum)0;
    ScrollPoint = new Microsoft.Maui.Graphics.Point(x_o, y_o);
  }
  /// <summary>
  /// Pending scroll target written by Zoom and reset to InitPoint by Initialize and on every
  /// Scrolled event.
  /// </summary>
  public Microsoft.Maui.Graphics.Point ScrollPoint;
  /// <summary>
  /// Sets both the native content offset and MAUI's scrolled position so the two agree. The native
  /// step is skipped when the platform view is not a UIScrollView. Off the main thread, the same
  /// work is marshalled there. The caller-info arguments only label the log line.
  /// </summary>
  public void ScrollToAsyncOnMainThread(double x, double y, bool animated,
    [CallerMemberName] string memberName = "",
    [CallerFilePath] string filePath = "",
    [CallerLineNumber] int lineNumber = 0) {
    MAUIUtility.WriteLine($"=> ScrollToAsyncOnMainThread(x = {x}, y = {y}, animated = {animated})",memberName,filePath,lineNumber);
    if (MainThread.IsMainThread) {
      MAUIUtility.WriteLine($"EnclosingScrollView.Frame = {EnclosingScrollView.Frame}, EnclosingScrollView.ContentSize = {EnclosingScrollView.ContentSize}");
      if (EnclosingScrollView.Handler?.PlatformView is UIScrollView sv)
        sv.SetContentOffset(new CoreGraphics.CGPoint(x, y), animated);
      EnclosingScrollView.SetScrolledPosition(x, y);
    } else {
      /* Dispatch the code in block to the receiver’s thread and wait until that code finishes  */
      UIApplication.SharedApplication.InvokeOnMainThread(() => {
        MAUIUtility.WriteLine($"EnclosingScrollView.Frame = {EnclosingScrollView.Frame}, EnclosingScrollView.ContentSize = {EnclosingScrollView.ContentSize}");
        if (EnclosingScrollView.Handler?.PlatformView is UIScrollView sv)
          sv.SetContentOffset(new CoreGraphics.CGPoint(x,y),animated);
        EnclosingScrollView.SetScrolledPosition(x, y);
      });
    }
  }
  /// <summary>
  /// Size is a struct, so this returns a modified copy and leaves rect untouched. setRectHeight
  /// works the same way.
  /// </summary>
  private Microsoft.Maui.Graphics.Size setRectWidth(Microsoft.Maui.Graphics.Rect rect, float width) {
    Microsoft.Maui.Graphics.Size sz = rect.Size;
    sz.Width = width;
    return sz;
  }
  private Microsoft.Maui.Graphics.Size setRectHeight(Microsoft.Maui.Graphics.Rect rect, float height) {
    Microsoft.Maui.Graphics.Size sz = rect.Size;
    sz.Height = height;
    return sz;
  }
  /// <summary>
  /// Alias of eLoupeLockMode whose getter is private to this class.
  /// </summary>
  public bool LoupeLockMode { private get => eLoupeLockMode; set => eLoupeLockMode = value; }
  /// <summary>
  /// Unzoomed image size. Zero means unknown, and that is the only state in which the Image setter
  /// measures a new image.
  /// </summary>
  Microsoft.Maui.Graphics.Size m_PixelsSize = Microsoft.Maui.Graphics.Size.Zero;
  public Microsoft.Maui.Graphics.Size PixelSize { get => m_PixelsSize; set => m_PixelsSize = value; }
  internal event System.EventHandler MagnificationChanged;
  internal event DispRectUpdatedEventHandler DispRectUpdated;
  internal event PictDragEventHandler PictDragged;
  internal event PictClickEventHandler PictOneClick;
  internal event PictMousedMovedEventHandler ViewMouseMoved;

  /// <summary>
  /// フレーム(サイズ)が変更されたタイミング
  /// </summary>
  internal event System.EventHandler FrameChanged;
  public void HandlePictureMouseMoved(object sender, PictMouseMovedEventArgs e) {
    ViewMouseMoved?.Invoke(sender,e);
  }
  /// <summary>
  /// True only when the scaled image is smaller than the viewport on both axes; the scroll offset
  /// does not affect the result. For example, 100x100 at 2x (200x200) inside 400x300 gives true,
  /// while 200x350 gives false.
  /// </summary>
  public bool HasMargin {
    get {
      var ev = EnclosingScrollView;
      var region = new Microsoft.Maui.Graphics.Rect(ev.ScrollX, ev.ScrollY, ev.Width, ev.Height);
      var ss = PixelSize * Magnification;
      return ss.Width < region.Width && ss.Height < region.Height;
    }
  }

  //! ScrollViewのサイズ
  Microsoft.Maui.Graphics.Rect m_imageViewSize = Microsoft.Maui.Graphics.Rect.Zero;
  /// <summary>
  /// Switches to fit mode first, while the image is still present, then removes the image, its
  /// layers, the saved original and the list item. m_PixelsSize is kept, so the next Image keeps
  /// that size unless PixelSize is reset to Zero.
  /// </summary>
  public void clearImage() {
    FitIn = true;
    var sv = EnclosingScrollView;
    if (imageView != null) {
      if ((imageView.Drawable as GraphicsDrawable)?.Image != null) {
        (imageView.Drawable as GraphicsDrawable).Image = null;
        m_Image = null;
        var view = imageView.Handler.PlatformView as UIView;
        if (view != null && view.Layer.Sublayers != null) {
          foreach (var ll in view.Layer.Sublayers) {
            ll.RemoveFromSuperLayer();
            ll.Dispose();
          }
        }
        imageView.Invalidate();
      }
    }
    // Drops any saved original so a later SetOrgImage does nothing.
    if (m_orgImage != null) {
      m_orgImage?.Dispose();
      m_orgImage = null;
      m_orgPixelsSize = Microsoft.Maui.Graphics.Size.Zero;
    }
    if (m_listViewItem != null) {
      m_listViewItem = null;
    }
  }
}
