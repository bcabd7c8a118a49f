/*
 * Displays an image inside a scroll view, with a second "brother" view for comparison and
 * magnification handled on iOS through Core Image. The image setter and the compare and original
 * methods swap sources between imageView and imageView_brother, and transformService does the
 * conversions. Zoom rescales the stored source CIImage to the document size times the
 * magnification, redraws the border corners and display rectangle, can re-centre the scroll
 * position, and then calls updateFrame. updateFrame writes the resulting picture frame into
 * listViewItem. Zoom does nothing until the image field holds a CIImage.
 */
using CoreGraphics;
using ImageProcessingManager_MAUI;
using Microsoft.Maui.Controls.PlatformConfiguration;
using static LanveNor.Ui.Control.CtmPictureBoxMw;
using System;
using UIKit;
using Microsoft.Maui.Graphics.Platform;
using LanveNor.Ui.View;
using static Common_MAUI.StatusManagers.ToolStatusManager;
using Common_MAUI;
using Microsoft.Maui.Graphics.Text;
using CoreImage;
using Foundation;
using System.Threading.Tasks;


namespace LanveNor.Ui.Control;


public partial class CtmPictureBoxMw : ContentView
{
    #region Field member

    /// <summary>
    /// Created in InitializeController, which the constructor reaches through Initialize.
    /// SetCompareImage, SetOrgImage and Zoom all call through it, so it is set before any of them
    /// can run.
    /// </summary>
    private ITransformService transformService;

    private bool eLoupeLockLocalMode = false;
    private bool isCtmPictureBoxMwLocalMode = false;
    private bool isSelectedPictureBoxLocalMode = false;
    private bool resumedBool;

    /// <summary>
    /// One Core Image context is kept for the control's lifetime and reused by every Zoom to render
    /// a CIImage into a CGImage.
    /// </summary>
    CIContext Context = new CIContext();

    /// <summary>
    /// The CIImage currently shown; Zoom returns early while it is null, and ResetMagnification
    /// sets it back to null.
    /// </summary>
    CIImage image;

    /// <summary>
    /// The unscaled image that every zoom resizes from, so scaling is never applied on top of an
    /// earlier zoom's result.
    /// </summary>
    CIImage zoomSourceImage;

    /// <summary>
    /// The last CIImage produced by Zoom. It is compared by reference with image to tell whether
    /// image was replaced since that zoom.
    /// </summary>
    CIImage zoomedImage;

    internal event PictDragEventHandler PictDragged;
    internal event PictClickEventHandler PictOneClick;
    internal event EventHandler MagnificationChanged;
    internal event DispRectUpdatedEventHandler DispRectUpdated;
    internal event PictMousedMovedEventHandler ViewMouseMoved;
    internal event EventHandler FrameChanged;
    #endregion Field member

    public bool isCtmPictureBoxMw
    {
        get
        {
            return isCtmPictureBoxMwLocalMode;
        }

        set
        {
            isCtmPictureBoxMwLocalMode = value;
        }
    }

    public bool isSelectedPictureBox
    {
        get
        {
            return isSelectedPictureBoxLocalMode;
        }

        set
        {
            isSelectedPictureBoxLocalMode = value;
        }
    }

    public bool IsFitIn { get; set; }

    public bool eLoupeLockMode
    {
        get
        {
            return eLoupeLockLocalMode;
        }

        set
        {
            eLoupeLockLocalMode = value;
        }
    }

    public double BorderThin { get; set; }

    public CtmListViewItem listViewItem { get; set; } = new();

    /// <summary>
    /// InitializeComponent must run first so the named XAML elements exist before the controller is
    /// built.
    /// </summary>
    public CtmPictureBoxMw()
    {
        InitializeComponent();
        Initialize();
    }

    #region Method

    private void Initialize()
    {
        InitializeController();
    }

    private void EnclosingScrollView_SizeChanged(object sender, EventArgs e)
    {
    }

    public void OnHandlerChanged(object sender, EventArgs evt)
    {
    }

    private void OnScrolled(object sender, ScrolledEventArgs evt)
    {
    }

    private void OnSizeChanged(object sender, EventArgs evt)
    {
    }

    public void MouseDragged(object sender, TouchEventArgs evt)
    {
    }

    public void MouseDown(object sender, TouchEventArgs evt)
    {
    }

    public void MouseUp(object sender, TouchEventArgs evt)
    {
    }

    public void OnTapped(object sender, EventArgs evt)
    {
    }

    public void ResetCursor(object sender, EventArgs evt)
    {
    }

    public void SetCursor(object sender, EventArgs evt)
    {
    }

    public void SetContextMenu()
    {
    }

    private void InitializeController()
    {
        transformService = new ImageTransformStrategy();
    }

    public void AwakeFromNib()
    {
    }

    /// <summary>
    /// Cleanup Observers
    /// </summary>
    protected  void Dispose(bool disposing)
    {
        // Observers are removed only for an explicit dispose, not when disposing is false.
        if(disposing)
        {
            RemoveObservers();
        }
    }

    /// <summary>
    ///  Add Observers
    /// </summary>
    public void AddObservers()
    {
    }

    /// <summary>
    /// Cleanup Observers
    /// </summary>
    public void RemoveObservers()
    {
    }

    /// <summary>
    /// Setup ScrollView
    /// </summary>
    public void InitScrollView()
    {
         // Each call adds another SizeChanged subscription, so calling this twice runs the handler
         // twice per size change.
         EnclosingScrollView.SizeChanged += EnclosingScrollView_SizeChanged;
         SetContextMenu();

        // The border is twice BorderThin wide, one thickness per side; for example, BorderThin 1.5
        // gives width 3.
        BorderType.WidthRequest = 2*BorderThin;
    }

    /// <summary>
    /// Loads the image for viewing
    /// </summary>
    public UIImage Image
    {
        set
        {
            imageView.HeightRequest = 0;
            imageView.WidthRequest = 0;
            // The stream factory encodes the UIImage to PNG each time the source opens the stream;
            // a null value clears the view.
            imageView.Source = value != null ? ImageSource.FromStream(() => value.AsPNG()!.AsStream()) : null;
        }
    }

    /// <summary>
    /// The brother view must take the current source before imageView is overwritten; otherwise
    /// both views would show the compare image. The brother is visible only in fit-in mode.
    /// </summary>
    public void SetCompareImage(Size srcSize)
    {
        imageView_brother.HeightRequest = 0;
        imageView_brother.WidthRequest = 0;
        imageView_brother.Source = imageView.Source;
        imageView_brother.IsVisible = IsFitIn;

        imageView.Source = transformService.ConvertImageSourceToCompareImage(srcSize, toImageSource(imageView.Source!));
        
    }

    public  void SetOrgImage()
    {
        imageView_brother.Source = imageView.Source;
        // Reads back from the brother, which now holds the former main source, and rebuilds the
        // frame using PixelSize. Visibility here is set on pictureView_brother, not
        // imageView_brother.
        imageView.Source = transformService.InitializeImgFrame(PixelSize, toImageSource(imageView_brother.Source!));

        pictureView_brother.IsVisible = IsFitIn;
    }

        /// <summary>
        /// Scroll after magnification
        /// </summary>
        public bool ScrollAfterMagnification
    {
        set
        {
            scrollAfterMagnification = value;
        }

    }

    /// <summary>
    /// Magnification 
    /// </summary>
    public float Magnification
    {
        set
        {
            Zoom(value);
        }
    }


    /// <summary>
    /// Reset Magnification
    /// </summary>
    public void ResetMagnification()
    {
        // Clearing image makes later Zoom calls return early until a new CIImage is assigned;
        // magnification 1 is then applied to the frame.
        image = null!;
        pictureView.Image = null!;
        pictureView.Image2 = null!;

        GetMagnification = 1;
        updateFrame();
    }

    /// <summary>
    /// Set Rulers Visiblity
    /// </summary>
    public bool RulersVisible
    {
        set
        {
            // The assigned value is ignored; every ruler flag is set to false.
            this.EnclosingScrollView.HasHorizontalRuler = false;
            this.EnclosingScrollView.HasVerticalRuler = false;
            this.EnclosingScrollView.RulersVisible = false;
        }
    }

    /// <summary>
    /// Set Now Color Picker Point
    /// </summary>
    public CGPoint nowPoint
    {
        set
        {
            this.nowPoint1 = value;
        }
    }

    /// <summary>
    /// Set FitIn 
    /// </summary>
    public bool FitIn
    {
        set
        {
            IsFitIn = value;
        }
    }

    /// <summary>
    /// Update Picture Frame
    /// </summary>
    private void updateFrame()
    {
        // The frame is taken from the requested sizes rather than the laid-out ones.
        PictureFrame = new Rect(0,0,pictureView.WidthRequest, pictureView.HeightRequest);
        updatedScrollViewFrameSize();

        // A document with a zero or negative dimension becomes 1×1, so sizes computed in Zoom are
        // never zero; for example, 0×480 becomes 1×1.
        if (!(DocumentSize.Width > 0 &&  DocumentSize.Height > 0))
        {
            DocumentSize = new Size(1.0, 1.0);
        }

        // The display rectangle is pushed only once both it and the frame have a positive width.
        if (dispRect.Width > 0 && PictureFrame.Width > 0)
        {
            pictureView.ImageRectMw = dispRect;
        }

        if (this.listViewItem != null)
        {
            this.listViewItem.listData.pictFrame = this.PictureFrame;
        }
        

    }

    /// <summary>
    ///  Update Display Rectangle
    /// </summary>
    public async void DispatchDispRectUpdated()
    {
        // Sizing must run on the main thread because it changes view size requests. As an async
        // void method, callers cannot await its completion.
        await MainThread.InvokeOnMainThreadAsync(() =>{           
            updatedScrollViewFrameSize();
            return Task.CompletedTask;
        });
    }

    /// <summary>
    /// Update ScrollView Frame
    /// </summary>
    private void updatedScrollViewFrameSize()
    {
        if (this.scrollViewFrameMinSize.Width > 0 &&  this.scrollViewFrameSize.Height > 0)
        {
            this.EnclosingScrollView.WidthRequest = this.scrollViewFrameMinSize.Width;
            this.EnclosingScrollView.HeightRequest = this.scrollViewFrameMinSize.Height;
        }
        
    }

    /// <summary>
    /// Update NoImage Type
    /// </summary>
    public  void updatedScrollViewNoImageFrameSize()
    {
        // The border is subtracted on both sides; for example, a 400×300 scroll view with
        // BorderThin 2 gives a 396×296 picture inside a 400×300 scroll view.
        pictureView.WidthRequest = (ScrollViewSize.Width - BorderThin * 2);
        pictureView.HeightRequest = ScrollViewSize.Height - BorderThin * 2;
        this.EnclosingScrollView.WidthRequest = ScrollViewSize.Width;
        this.EnclosingScrollView.HeightRequest = ScrollViewSize.Height;
    }

    /// <summary>
    /// Magnification
    /// </summary>
    private  void Zoom(float newMagnification, bool scrollAfterZoom = true)
    {
        if (image == null)
        {
            return;
        }

        CGRect beforeBounds = this.EnclosingScrollView.Bounds.AsCGRect();
        // The centre of the visible area is converted to unscaled document coordinates using the
        // old magnification; for example, mid-X 500, border 2 and magnification 2 give 249.
        var x = (beforeBounds.GetMidX() - BorderThin) / this.GetMagnification;

        var y = (beforeBounds.GetMidY() - BorderThin) / this.GetMagnification;

        this.GetMagnification = newMagnification;

        // Read after the new magnification is stored; the scroll adjustment below uses both the
        // before and after bounds.
        CGRect afterBounds = this.EnclosingScrollView.Bounds.AsCGRect();

        pictureView.WidthRequest = this.DocumentSize.Width * this.GetMagnification;
        pictureView.HeightRequest = this.DocumentSize.Height * this.GetMagnification;

        // Each zoom resizes the image last set outside Zoom, so repeated zooms start from that
        // source and not from the previous zoom's result.
        if (!ReferenceEquals(image, zoomedImage))
        {
            zoomSourceImage = image;
        }
        // Target pixel sizes are truncated to int; for example, a 640×480 document at 1.5 becomes
        // 960×720.
        image = transformService.ConvertUIImageToCIImage(transformService.resize(
            PixelSize,
            (int)(DocumentSize.Width * this.GetMagnification),
            (int)(DocumentSize.Height * this.GetMagnification), 
            zoomSourceImage!
        ))!;
        zoomedImage = image;

        // The shared context renders the full extent, and the PNG bytes are produced inside the
        // stream factory.
        var imageRef = Context.CreateCGImage(image,image.Extent);
        imageView.Source = ImageSource.FromStream(() => new MemoryStream(new UIImage(imageRef).AsPNG().ToArray()));

        imageView.HeightRequest = DocumentSize.Height * this.GetMagnification;
        imageView.WidthRequest = DocumentSize.Width * this.GetMagnification;



        // The right and bottom corners sit three border widths past the image's laid-out size; for
        // example, Width 960 with BorderThin 2 gives a top-right corner of (966, 2).
        var topLeftPoint = new Point(BorderThin, BorderThin);
        var topRightPoint = new Point(imageView.Width+ BorderThin * 3, BorderThin);
        var bottomLeftPoint = new Point(BorderThin, imageView.Height + BorderThin *3);
        var bottomRightPoint = new Point(imageView.Width + BorderThin*3, imageView.Height + BorderThin *3);

        BorderType.TopLeft = topLeftPoint;
        BorderType.TopRight = topRightPoint;
        BorderType.BottomLeft = bottomLeftPoint;
        BorderType.BottomRight = bottomRightPoint;

        // The display rectangle starts one border width in from the origin and matches the image's
        // laid-out size.
        this.dispRect = new CGRect(BorderThin, BorderThin, imageView.Width, imageView.Height);
        this.pictureView.ImageRectMw = this.dispRect;

        if (this.scrollAfterMagnification)
        {
            // The earlier document-space centre (x, y) is scaled by the new magnification and
            // offset by padding, border and half-size differences, so the point that was centred
            // stays near the centre after zooming.
            this.EnclosingScrollView.ClipView.SetBoundsOrigin(new Point(
                AbsLayout.Padding.Left +
            BorderThin +
            pictureView.Bounds.Width / 2 -
            beforeBounds.Size.Width / 2 +
            (x - afterBounds.Width / 2) * GetMagnification,
            Math.Abs(AbsLayout.Padding.Bottom)+
            BorderThin+
            pictureView.Bounds.Height / 2 -
            beforeBounds.Size.Height / 2 +
            (y - afterBounds.Height / 2) * GetMagnification

            ));
        }
        // Runs last so the frame stored in listViewItem reflects the new size requests.
        updateFrame();

    }

    public bool LoupeLockMode
    {
        set
        {
            pictureView.LoupeLockMode = value;
        }
    }

    /// <summary>
    /// The pixel size is stored on pictureView, not on this control; SetOrgImage and Zoom read it
    /// from there.
    /// </summary>
    public Size PixelSize
    {
        get
        {
            return pictureView.PixelSize;
        }

        set
        {
            pictureView.PixelSize = value;
        }
    }

    public void HandlePictureMouseMoved(object sender, PictMouseMovedEventArgs e)
    {
        // Events are raised only when a subscriber exists, and the original sender is passed
        // through.
        if (ViewMouseMoved != null)
        {
            ViewMouseMoved(sender, e);
        }
    }

    #endregion Method

    #region collectFunc

    public void clearImage()
    {
        // Only the main view is cleared; the brother view and the stored CIImages keep their
        // values.
        imageView.Source = null;
    }



    #endregion collectFunc

    /// <summary>
    /// A context-menu interaction delegate with only a parameterless constructor.
    /// </summary>
    public class CtmPictureBoxMwMenuDelegate : UIContextMenuInteractionDelegate
    {
        public CtmPictureBoxMwMenuDelegate()
        {
        }
    }

    /// <summary>
    /// A drawable whose Draw method paints nothing; Size is stored but not read here.
    /// </summary>
    private class GraphicsDrawable : IDrawable
    {
        public Microsoft.Maui.Graphics.Size Size { set; get; }
        public void Draw(ICanvas canvas, RectF dirtyRect)
        {
        
        }
    }
}
