/*
 * Marker image that shows one of two image sources and moves to a given location.
 * SetPointImageType assigns Source only when the requested kind differs from the cached
 * _imageType. SetPointImageLocation passes the top-left of the location on to SetPoint.
 */
using System.Diagnostics;
using Microsoft.Maui.Controls;

namespace LanveNor.Ui.UiParts;

public partial class CtmColorPointImage : Image
{
    public string pointImageNormal { set { _pointImageNormal = value; } }
    public string pointImageOut { set { _pointImageOut = value; } }
    /// <summary>
    /// Extra offset that CtmColorAdjustRect adds to the marker's mapped window position when it
    /// moves the cursor.
    /// </summary>
    public Point CurrentPoint { set; get; } = new(0, 0); // Offset
    public CtmColorPointImage()
	{
        Initialize();
    }
    void Initialize()
    {
        _pointImageNormal = "cam_pnt_img.png";

        IsVisible = true;
    }
    #region OBJC_CAMERA
    #region AwakeFromNib
    /// <summary>
    /// Marks the type as out without assigning Source, so a following SetPointImageType(IMAGE_OUT)
    /// changes nothing.
    /// </summary>
    public void AwakeFromNib()
    {
        _imageType = ImageType.IMAGE_OUT;
    }
    #endregion

    #region zAutoConservative
    protected void Dispose(bool disposing)
    {
    }
    #endregion

    #region Point image Update Function
    /// <summary>
    /// Any type other than IMAGE_NORMAL is treated as out, and Source is written only on an actual
    /// change of kind.
    /// </summary>
    public void SetPointImageType(ImageType imageType)
    {
        if (imageType == ImageType.IMAGE_NORMAL)
        {
            if (_imageType != ImageType.IMAGE_NORMAL)
            {
                this.Source = _pointImageNormal;
                _imageType = ImageType.IMAGE_NORMAL;
            }
        }
        else
        {
            if (_imageType != ImageType.IMAGE_OUT)
            {
                this.Source = _pointImageOut;
                _imageType = ImageType.IMAGE_OUT;
            }
        }
    }

    public void SetPointImageLocation(double centerPosX, double centerPosY)
    {
        // ImageView move to
        var windowRect = new Rect(centerPosX, centerPosY, this.WidthRequest, this.HeightRequest);
        
		Debug.WriteLine($"cam_pnt_img {nameof(SetPointImageLocation)} {windowRect}");

        if (_point.X > 120)
        {
            Debug.WriteLine($"cam_pnt_img {_point}");
        }

        SetPoint(windowRect.X, windowRect.Y);
    }
    #endregion

    #endregion
}
