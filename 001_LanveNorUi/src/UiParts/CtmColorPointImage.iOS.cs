/*
 * Shows the colour pad's pointer as an Image that switches between an off source and a hover
 * source and places itself by setting its own AbsoluteLayout bounds in the parent layout.
 */
using System;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using System.Timers;
using Common_MAUI;

namespace LanveNor.Ui.UiParts;

public partial class CtmColorPointImage:Image
	{

    public string pointImageNormal
    {
        set
        {
            // value is a resource name loaded without an assembly argument, unlike the defaults in
            // Initialize, which name this assembly.
            m_POINTER_IMAGE_OFF = ImageSource.FromResource(value);
        }
    }
    public string pointImageOut
    {
        set
        {
            m_POINTER_IMAGE_OUT = ImageSource.FromResource(value);
        }
    }

    public Point CurrentPoint
    {
        set
        {
            CurPoint = value;
        }
    }
    public CtmColorPointImage() : base()
	{
        Initialize();
    }

    private void Initialize() 
    {
        // default image is off_image default size is 26
        hotPixel = new Point(0, 0);
        m_POINTER_IMAGE_OFF = ImageSource.FromResource(@"Pointer_Off.png", typeof(CtmColorAdjustRect).Assembly);
        m_POINTER_IMAGE_OUT = ImageSource.FromResource(@"Pointer_OverEx.png", typeof(CtmColorAdjustRect).Assembly);
        
        // size is subtracted from both coordinates in SetPointImageLocation; at 0 the given point
        // becomes the top-left corner.
        size = 0;
        CurPoint = new Point(0, 0);

        Source = m_POINTER_IMAGE_OFF;
    }

    public void AwakeFromNib()
    {
        Initialize();
    }

    protected void Dispose(Boolean disposing)
    {
    }

    /// <summary>
    /// Sets the type of the point image.
    /// </summary>
    /// <param name="imageType">Type: ColorTC_Point_Image.</param>
	public void SetPointImageType(ImageType imageType)
	{
		// Any type other than Normal shows the hover image.
		if(imageType == ImageType.Normal)
		{
		    Source = m_POINTER_IMAGE_OFF;
		} else
		{
            Source = m_POINTER_IMAGE_OUT;
        }
	}
	
	/// <summary>
	/// Sets the position of the point Image.
	/// </summary>
	/// <param name="centerPosX">CenterPosX.</param>
	/// <param name="centerPosY">CenterPosY.</param>
	public void SetPointImageLocation(double centerPosX, double centerPosY)
	{
        // frame initialize
        Point origin = new Point(centerPosX - size, centerPosY - size);
        Point center = new Point(centerPosX, centerPosY);

        // The current Frame's width and height are kept, so only the origin moves.
        Size prevSize = new Size(Frame.Width, Frame.Height);
        Microsoft.Maui.Graphics.Rect frame = new Microsoft.Maui.Graphics.Rect(origin, prevSize);

        AbsoluteLayout.SetLayoutBounds(this, frame);
    }

}
