/*
 * Draws an interactive tone curve. Four drawing views each get a GraphicDrawable that calls back
 * into this class to paint a 128-bar histogram, the adjusted curve, a translucent band with a
 * dashed curve for the hovered or dragged zone, and a white preset curve. The curve geometry comes
 * from a CtmToneCurveLogic created in AwakeFromNib from the size of the back image, so that method
 * must run before any setter or draw touches logic. Touch input passes from the Mouse* handlers to
 * the Handle* methods. These map X to one of four zones, turn vertical drag distance into a
 * clamped offset for that zone, push it through ChangeLine into the logic, and raise
 * HandleRangeValueChangeCommit on release. Change* methods compare new values with cached fields
 * and invalidate a view only when something differs.
 */
using Microsoft.Maui.Graphics;
using Common_MAUI.UI;
using LanveNor.UiParts.ToneCurve.Logics;
using LanveNor.Foundation.Config;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Control;

public partial class CtmToneCurveRect : ContentView
{
    #region フィールド

    /// <summary>
    /// Gates only the raw touch handlers below. ToneEbnable sets a separate flag, which every
    /// Handle* method checks and which also hides the drawing views.
    /// </summary>
    public bool Enabled
    {
        get => _enabled;
        set => _enabled = value;
    }

    // 調整値変更通知イベント
    internal event RangeValuesChangeCommitHandler HandleRangeValueChangeCommit;

    /// <summary>
    /// The getter is private and the value is mirrored into logic, so logic must already exist (it
    /// is created in AwakeFromNib) before this is assigned. While true, DrawWhiteLine skips the
    /// preset curve.
    /// </summary>
    public bool BatchDisplay
    {
        private get => m_BatchDisplay;
        set
        {
            m_BatchDisplay = value;
            logic.IsBatchDisplay = value;
        }
    }

    /// <summary>
    /// New parameters repaint the preset and adjusted curves and hide the range band, because the
    /// band was built from the previous curve. This needs logic to be initialized first.
    /// </summary>
    public ClassAdjustmentParameters AdjustmentParameters
    {
        set
        {
            logic.AdjustParam = value;
            viewImgWhiteLine.Invalidate();
            ClearRangeAndDashedLine();
            viewImgLine.Invalidate();
        }
    }

    /// <summary>
    /// Only forwarded to the logic; no view is repainted here.
    /// </summary>
    public ClassDllCapabilityData CapabilityData
    {
        set
        {
            logic.CapabilityData = value;
        }
    }

    /// <summary>
    /// Read directly from logic, so it reflects whatever reset points the logic holds at the moment
    /// of the call.
    /// </summary>
    public Point[] resetRangeDatas
    {
        get => logic.resetRangePoints;
    }

    #endregion

    #region 定数

    /// <summary>
    /// Default slider maximum and the five default range slider positions. AwakeFromNib feeds 0,
    /// 64, 128, 192 and 255 to SetLineValues, which splits the 0–255 scale into four equal zones.
    /// </summary>
    public const ushort DEF_RANGE_SLIDERS = 255;
    public const ushort DEF_RANGE_SLIDER_1_VALUE = 0;
    public const ushort DEF_RANGE_SLIDER_2_VALUE = 64;
    public const ushort DEF_RANGE_SLIDER_3_VALUE = 128;
    public const ushort DEF_RANGE_SLIDER_4_VALUE = 192;
    public const ushort DEF_RANGE_SLIDER_5_VALUE = 255;
    private const float LINE_WIDTH = 1f;
    private const float DASH_PATTERN_0 = 3f;
    private const float DASH_PATTERN_1 = 2f;
    /// <summary>
    /// Default bounds for the per-zone offsets; they match the initial values of the
    /// _shadowOffsetMax.._highlightOffsetMin fields.
    /// </summary>
    public const int DEF_Y_OFFSET_MAX = 20;
    public const int DEF_Y_OFFSET_MIN = -20;
    /// <summary>
    /// The histogram is fixed at 128 bars, and ChangeHistogram rejects an array of any other
    /// length.
    /// </summary>
    public const int HISTOGRAM_DATA_LEN = 128;
    public const int HISTOGRAM_DATA_MIN = 0;
    public const int HISTOGRAM_DATA_MAX = 127;

    #endregion

    #region フィールド

    bool _enabled = true;
    // 直線座標
    private Point[] _pointStraight = new Point[8];
    // 範囲座標
    private Point[] _pointRangeMax = new Point[5];
    private Point[] _pointRangeMin = new Point[5];

    /// <summary>
    /// The preallocated entries of this and the two range arrays are replaced by reference with
    /// arrays returned from logic in SetRangeAndDashedPoints and DrawRangeAndDashedLine.
    /// </summary>
    private Point[] _pointDashed = new Point[5];
    // 番号
    private byte[] _histogramData = new byte[128];
    // 調節バー最大値
    private ushort _slidersRangeMax = 255;

    /// <summary>
    /// Per-zone bounds that ToNewSv applies while dragging; each zone's offset stays within [Min,
    /// Max], which is ±20 by default.
    /// </summary>
    private int _shadowOffsetMax = 20;
    private int _shadowOffsetMin = -20;
    private int _darkOffsetMax = 20;
    private int _darkOffsetMin = -20;
    private int _lightOffsetMax = 20;
    private int _lightOffsetMin = -20;
    private int _highlightOffsetMax = 20;
    private int _highlightOffsetMin = -20;
    /// <summary>
    /// Press state. An index of -1 means no zone is pressed; otherwise it holds the zone index 0–3,
    /// and _svInMdown holds that zone's offset at press time, the base to which drag deltas are
    /// added.
    /// </summary>
    private int _svInMdown = -1;
    private int _indexInMdown = -1;
    /// <summary>
    /// Y of the first touch at press time; drags measure their distance from this value.
    /// </summary>
    float _yInMDown = 0f;

    bool _enabledShadow;
    bool _enabledDark;
    bool _enabledLight;
    bool _enabledHighlight;

    #endregion

    /// <summary>
    /// InitializeComponent must run first, because Initialize attaches drawables to the views it
    /// creates and AwakeFromNib reads their layout.
    /// </summary>
    public CtmToneCurveRect()
    {
        InitializeComponent();

        Initialize();
    }

    /// <summary>
    /// Creates the reusable paths and colours and hooks each drawing view to its draw method. It
    /// then calls AwakeFromNib, which creates logic and sets the default curve.
    /// </summary>
    private void Initialize()
    {
        _tmpBPathForHistogram = new PathF();
        _tmpBPathForLine = new PathF();
        _tmpBPathForLineMaxMin = new PathF();
        _tmpBPathForDashed = new PathF();
        _tmpBPathForWhiteLine = new PathF();
        _tmpDashPattern = new float[] { DASH_PATTERN_0, DASH_PATTERN_1 };
        _tmpRectForHistogram = new Rect();

        _colorHistogram = Color.FromRgb(80, 80, 80);
        // An alpha of 128 out of 255 makes the range band roughly half-transparent white.
        _colorRange = Color.FromRgba(255, 255, 255, HISTOGRAM_DATA_LEN);
        _colorLine = Color.FromRgb(0, 0, 0);

        // GraphicDrawable forwards each platform draw call to the given method, so Invalidate on a
        // view repaints it through exactly one method of this class.
        viewImgHistogram.Drawable = new GraphicDrawable(DrawHistogram);
        viewImgLine.Drawable = new GraphicDrawable(DrawLine);
        viewImgRange.Drawable = new GraphicDrawable(DrawRangeAndDashedLine);

        viewImgWhiteLine.Drawable = new GraphicDrawable(DrawWhiteLine);

        for (var cnt = 0; cnt < _pointStraight.Length; cnt++)
        {
            _pointStraight[cnt] = new Point();
        }
        for (var cnt = 0; cnt < _pointRangeMax.Length; cnt++)
        {
            _pointRangeMax[cnt] = new Point();
        }
        for (var cnt = 0; cnt < _pointRangeMin.Length; cnt++)
        {
            _pointRangeMin[cnt] = new Point();
        }
        for (var cnt = 0; cnt < _pointDashed.Length; cnt++)
        {
            _pointDashed[cnt] = new Point();
        }

        _toneEnable = true;

        AwakeFromNib();
    }

    public void MouseExited(object sender, EventArgs theEvent)
    {
        if (!this.Enabled)
        {
            return;
        }

        HandleMouseExited(this);
    }

    /// <summary>
    /// Only the first touch is used; its position drives hover zone detection.
    /// </summary>
    public void MouseMoved(object sender, TouchEventArgs theEvent)
    {
        if (!this.Enabled)
        {
            return;
        }

        var point = (Point)theEvent.Touches[0];
        HandleMouseMoved(this, (float)point.X, (float)point.Y);
    }

    public void MouseDown(object sender, TouchEventArgs theEvent)
    {
        if (!this.Enabled)
        {
            return;
        }

        var touch = theEvent.Touches;
        // Saved so that later drags can compute their distance from the press point.
        _yInMDown = touch[0].Y;
        var point = (Point)touch[0];
        HandleMouseDown(this, (float)point.X, (float)point.Y);
    }

    public void MouseUp(object sender, TouchEventArgs theEvent)
    {
        if (!this.Enabled)
        {
            return;
        }

        HandleMouseUp(this);
    }

    public void MouseDragged(object sender, TouchEventArgs theEvent)
    {
        if (!this.Enabled)
        {
            return;
        }

        var touch = theEvent.Touches;
        // Press Y minus current Y, so moving up gives a positive delta that raises the zone
        // offset. For example, a press at 100 that is now at 80 gives +20.
        HandleMouseDragged(this, _yInMDown - touch[0].Y);
    }

    /// <summary>
    /// Divisor used by ToXPositon, which treats a value of 0 as 255.
    /// </summary>
    public ushort SlidersRangeMax
    {
        get
        {
            return _slidersRangeMax;
        }
        set
        {
            _slidersRangeMax = value;
        }
    }

    public int ShadowOffsetMax
    {
        get
        {
            return _shadowOffsetMax;
        }
        set
        {
            _shadowOffsetMax = value;
        }
    }

    public int ShadowOffsetMin
    {
        get
        {
            return _shadowOffsetMin;
        }
        set
        {
            _shadowOffsetMin = value;
        }
    }

    public int DarkOffsetMax
    {
        get
        {
            return _darkOffsetMax;
        }
        set
        {
            _darkOffsetMax = value;
        }
    }

    public int DarkOffsetMin
    {
        get
        {
            return _darkOffsetMin;
        }
        set
        {
            _darkOffsetMin = value;
        }
    }

    public int LightOffsetMax
    {
        get
        {
            return _lightOffsetMax;
        }
        set
        {
            _lightOffsetMax = value;
        }
    }

    public int LightOffsetMin
    {
        get
        {
            return _lightOffsetMin;
        }
        set
        {
            _lightOffsetMin = value;
        }
    }

    public int HighlightOffsetMax
    {
        get
        {
            return _highlightOffsetMax;
        }
        set
        {
            _highlightOffsetMax = value;
        }
    }

    public int HighlightOffsetMin
    {
        get
        {
            return _highlightOffsetMin;
        }
        set
        {
            _highlightOffsetMin = value;
        }
    }

    public bool EnabledShadow
    {
        get
        {
            return _enabledShadow;
        }
        set
        {
            _enabledShadow = value;
        }
    }

    public bool EnabledDark
    {
        get
        {
            return _enabledDark;
        }
        set
        {
            _enabledDark = value;
        }
    }

    public bool EnabledLight
    {
        get
        {
            return _enabledLight;
        }
        set
        {
            _enabledLight = value;
        }
    }

    public bool EnabledHighlight
    {
        get
        {
            return _enabledHighlight;
        }
        set
        {
            _enabledHighlight = value;
        }
    }

    /// <summary>
    /// Takes the drawing size from viewImgBack's bounds in the absolute layout and creates the
    /// logic with that size truncated to whole units. It then resets to the default slider
    /// positions with zero offsets, hides the range band, zeroes the histogram and repaints the
    /// line. Every member that touches logic depends on this having run.
    /// </summary>
    public void AwakeFromNib()
    {
        var frameImageBack = AbsLayout.GetLayoutBounds(viewImgBack);
        _imageWidth = (float)frameImageBack.Width;
        _imageHeight = (float)frameImageBack.Height;

        logic = new CtmToneCurveLogic(new Point((int)_imageWidth, (int)_imageHeight));

        // 128 bars span the full width; a 256-wide image gives bars 2 wide.
        _barWidthForHistgogram = _imageWidth / 128.0f;

        SetLineValues(DEF_RANGE_SLIDER_1_VALUE, DEF_RANGE_SLIDER_2_VALUE, DEF_RANGE_SLIDER_3_VALUE, DEF_RANGE_SLIDER_4_VALUE, DEF_RANGE_SLIDER_5_VALUE, 0, 0, 0, 0);
        // Index -1 marks that no range band is shown.
        SetRangeAndDashedLineValues(-1, 0, 0, 0, 0, false, 0);

        InitHistogramData(0);
        SetStraightAndPathPoints();  // 直線座標を計算

        viewImgLine.Invalidate(); // 直線を描く
    }

    /// <summary>
    /// Disposes the reusable paths and clears the colour fields. The null checks let it run more
    /// than once without error.
    /// </summary>
    protected void Dispose(bool disposing)
    {
        if (_tmpBPathForHistogram != null)
        {
            _tmpBPathForHistogram.Dispose();
            _tmpBPathForHistogram = null;
        }
        if (_tmpBPathForLine != null)
        {
            _tmpBPathForLine.Dispose();
            _tmpBPathForLine = null;
        }
        if (_tmpBPathForLineMaxMin != null)
        {
            _tmpBPathForLineMaxMin.Dispose();
            _tmpBPathForLineMaxMin = null;
        }
        if (_tmpBPathForDashed != null)
        {
            _tmpBPathForDashed.Dispose();
            _tmpBPathForDashed = null;
        }
        if (_tmpBPathForWhiteLine != null)
        {
            _tmpBPathForWhiteLine.Dispose();
            _tmpBPathForWhiteLine = null;
        }
        if (_colorHistogram != null)
        {
            _colorHistogram = null;
        }
        if (_colorRange != null)
        {
            _colorRange = null;
        }
        if (_colorLine != null)
        {
            _colorLine = null;
        }
    }

    #region フィールド

    /// <summary>
    /// Drawing size taken from viewImgBack in AwakeFromNib; every X and Y conversion scales by
    /// these values.
    /// </summary>
    float _imageWidth;
    float _imageHeight;

    // 調光バー値
    ushort _rsv1 = 0;
    /// <summary>
    /// Cached five range slider positions (0–255 scale) and four zone offsets. IsChangeLine
    /// compares against them so that unchanged input does no work.
    /// </summary>
    ushort _rsv2 = 64;
    ushort _rsv3 = 128;
    ushort _rsv4 = 192;
    ushort _rsv5 = 255;
    int _svShadow = 0;
    int _svDark = 0;
    int _svLight = 0;
    int _svHighlight = 0;

    /// <summary>
    /// Cached state of the range band: the zone index (-1 for none), the neighbouring slider
    /// values, whether the dashed curve is drawn, and its base offset.
    /// </summary>
    int _rangeSvIndex = 0;
    ushort _rangeRsvLL = 0;
    ushort _rangeRsvL = 0;
    ushort _rangeRsvR = 0;
    ushort _rangeRsvRR = 0;
    bool _dashedDraw = false;
    int _dashedSv = 0;
    /// <summary>
    /// Set only when ChangeRangeAndDashedLine receives a zone index of 0 or more;
    /// DrawRangeAndDashedLine paints nothing while this is false.
    /// </summary>
    bool _drawRange = false;

    const int NUMBER_OF_LINE_POINTS = 8;
    const int NUMBER_OF_RANGE_POINTS = 5;

    float _barWidthForHistgogram;

    /// <summary>
    /// Checked by every Handle* method; ToneEbnable toggles it together with the visibility of the
    /// views.
    /// </summary>
    bool _toneEnable = true;
    CtmToneCurveLogic logic;

    bool m_BatchDisplay = false;

    #endregion

    #region 作图对象

    /// <summary>
    /// These paths are reused across draws and trimmed before each rebuild rather than reallocated.
    /// </summary>
    PathF _tmpBPathForHistogram;     // 柱状图
    PathF _tmpBPathForLine;          // 曲线
    PathF _tmpBPathForLineMaxMin;    // 曲线阴影
    PathF _tmpBPathForDashed;        // 虚线
    float[] _tmpDashPattern;         // 虚线样式
    PathF _tmpBPathForWhiteLine;     // 参考线
    Rect _tmpRectForHistogram;      // 柱状矩形

    Color _colorHistogram;          // 柱状颜色
    Color _colorRange;              // range颜色
    Color _colorLine;               // Line颜色

    #endregion

    #region "描图形处理"

    /**
     *点情報が変更されているかチェック
     */
    private bool IsChangeLine(ushort rsv1, ushort rsv2, ushort rsv3, ushort rsv4, ushort rsv5, int svShadow, int svDark, int svLight, int svHighlight)
    {
        // Any one of the nine values differing from its cached field counts as a change, and the
        // first difference returns at once.
        if (_rsv1 != rsv1)
        {
            return true;
        }
        if (_rsv2 != rsv2)
        {
            return true;
        }
        if (_rsv3 != rsv3)
        {
            return true;
        }
        if (_rsv4 != rsv4)
        {
            return true;
        }
        if (_rsv5 != rsv5)
        {
            return true;
        }
        if (_svShadow != svShadow)
        {
            return true;
        }
        if (_svDark != svDark)
        {
            return true;
        }
        if (_svLight != svLight)
        {
            return true;
        }
        if (_svHighlight != svHighlight)
        {
            return true;
        }

        return false;
    }

    //点情報を設定
    private void SetLineValues(ushort rsv1, ushort rsv2, ushort rsv3, ushort rsv4, ushort rsv5, int svShadow, int svDark, int svLight, int svHighlight)
    {
        _rsv1 = rsv1;
        _rsv2 = rsv2;
        _rsv3 = rsv3;
        _rsv4 = rsv4;
        _rsv5 = rsv5;
        _svShadow = svShadow;
        _svDark = svDark;
        _svLight = svLight;
        _svHighlight = svHighlight;

        // The logic receives only the three inner boundaries as zone edges: rsv2 between shadow
        // and dark, rsv3 between dark and light, rsv4 between light and highlight. rsv1 and rsv5
        // are only cached.
        logic.updateAreaAdjust(CtmToneCurveLogic.AreaRangeType.ShadowDark, rsv2);
        logic.updateAreaAdjust(CtmToneCurveLogic.AreaRangeType.DarkLight, rsv3);
        logic.updateAreaAdjust(CtmToneCurveLogic.AreaRangeType.LightHighLight, rsv4);

        // Each zone's offset goes to the logic, which produces the curve points that DrawLine
        // reads.
        logic.updateAdjustSlider(CtmToneCurveLogic.AreaAdjustType.Shadow, svShadow);
        logic.updateAdjustSlider(CtmToneCurveLogic.AreaAdjustType.Dark, svDark);
        logic.updateAdjustSlider(CtmToneCurveLogic.AreaAdjustType.Light, svLight);
        logic.updateAdjustSlider(CtmToneCurveLogic.AreaAdjustType.HighLight, svHighlight);
    }

    /**
     * 補正範囲・破線の点情報が変更されているかチェック
     */
    private bool IsChangeRangeAndDashedLine(int rangeSvIndex, ushort rangeRsvLL, ushort rangeRsvL, ushort rangeRsvR, ushort rangeRsvRR, bool dashedDraw, int dashedSv)
    {
        if (_rangeSvIndex != rangeSvIndex)
        {
            return true;
        }
        if (_rangeRsvLL != rangeRsvLL)
        {
            return true;
        }
        if (_rangeRsvL != rangeRsvL)
        {
            return true;
        }
        if (_rangeRsvR != rangeRsvR)
        {
            return true;
        }
        if (_rangeRsvRR != rangeRsvRR)
        {
            return true;
        }
        if (_dashedDraw != dashedDraw)
        {
            return true;
        }
        // The base offset matters only while the dashed curve is drawn. With dashedDraw false, a
        // different dashedSv alone is not a change.
        if (dashedDraw && _dashedSv != dashedSv)
        {
            return true;
        }
        return false;
    }

    //補正範囲・破線の点情報を設定
    private void SetRangeAndDashedLineValues(int rangeSvIndex, ushort rangeRsvLL, ushort rangeRsvL, ushort rangeRsvR, ushort rangeRsvRR, bool dashedDraw, int dashedSv)
    {
        _rangeSvIndex = rangeSvIndex;
        _rangeRsvLL = rangeRsvLL;
        _rangeRsvL = rangeRsvL;
        _rangeRsvR = rangeRsvR;
        _rangeRsvRR = rangeRsvRR;
        _dashedDraw = dashedDraw;
        _dashedSv = dashedSv;
    }

    /**
     * X座標位置から調整値
     */
    private long ToAdjustValue(float x)
    {
        if (0 == _imageWidth)
        {
            return 0;
        }

        var rangeMax = _slidersRangeMax;
        if (0 == rangeMax)
        {
            rangeMax = 255;
        }
        return (long)(rangeMax * x / _imageWidth);
    }

    /**
     * 調整値からX座標位置
     */
    private float ToXPositon(double adjustValue)
    {
        // Maps a 0..rangeMax slider value linearly onto the image width. For example, width 256,
        // maximum 255 and value 128 give 128*256/255 ≈ 128.5. A zero maximum falls back to 255,
        // which avoids dividing by zero.
        var rangeMax = _slidersRangeMax;
        if (0 == rangeMax)
        {
            rangeMax = 255;
        }
        return (float)((((float)adjustValue) * _imageWidth) / rangeMax);
    }

    /**
     * 範囲スライダーのX値からパス点のX値
     */
    private float ToPathPointXFromRangeSliderValue(ushort rsvLeft, ushort rsvRight)
    {
        // Midpoint of two slider values, computed in double so odd spans keep the half. The order
        // of the arguments does not matter: (64, 0) gives 64 + (0-64)/2 = 32.
        var rsvHalf = rsvLeft + ((rsvRight - rsvLeft) / 2.0);
        return ToXPositon(rsvHalf);
    }


    /**
     * Y座標位置を算出
     */
    private float ComputeYPosition(float x0, float y0, float x1, float y1, float x)
    {
        // A vertical line has no single Y, so 0 is returned.
        if (x0 == x1)
        {
            return 0;
        }

        // Extends the line through (x0,y0) and (x1,y1) to x. For example, (0,0) and (256,100) at
        // x=128 give 100 + 100*(128-256)/256 = 50.
        return (float)(y1 + ((y1 - y0) * (x - x1) / (x1 - x0)));
    }

    private float ComputeYPosition(Point p0, Point p1, float x)
    {
        return ComputeYPosition((float)(p0.X), (float)(p0.Y), (float)(p1.X), (float)(p1.Y), x);
    }

    /**
     * Y座標位置を線形補間で算出
     */
    private float ComputeYOffset(int offset, int offsetMin, int offsetMax, float y, ushort rsvL, ushort rsvR)
    {
        if (offset == 0)
        {
            return 0;
        }

        float yOffset;
        if (offset < 0)
        {
            yOffset = (ComputeYPosition(_pointStraight[1], _pointStraight[6], ToXPositon(rsvL)) - y) * offset / offsetMin;
        }
        else
        {
            yOffset = (ComputeYPosition(_pointStraight[1], _pointStraight[6], ToXPositon(rsvR)) - y) * offset / offsetMax;
        }

        return yOffset * 0.7f;
    }

    //直線座標を設定
    private void SetStraightAndPathPoints()
    {
        // Endpoints 1 and 6 sit at the first and last slider values, and points 2–5 at the middle
        // of each zone. With the defaults and width 256, the midpoints 32, 96, 160 and 223.5 map
        // to about 32.1, 96.4, 160.6 and 224.4.
        _pointStraight[1].X = (double)ToXPositon(_rsv1);
        _pointStraight[2].X = (double)ToPathPointXFromRangeSliderValue(_rsv2, _rsv1);
        _pointStraight[3].X = (double)ToPathPointXFromRangeSliderValue(_rsv3, _rsv2);
        _pointStraight[4].X = (double)ToPathPointXFromRangeSliderValue(_rsv4, _rsv3);
        _pointStraight[5].X = (double)ToPathPointXFromRangeSliderValue(_rsv5, _rsv4);
        _pointStraight[6].X = (double)ToXPositon(_rsv5);

        // Y runs from 0 at the first endpoint to the full height at the last, and points 2–5 are
        // placed on that straight diagonal.
        _pointStraight[1].Y = 0;
        _pointStraight[6].Y = (double)_imageHeight;
        _pointStraight[2].Y = (double)ComputeYPosition(_pointStraight[1], _pointStraight[6], (float)_pointStraight[2].X);
        _pointStraight[3].Y = (double)ComputeYPosition(_pointStraight[1], _pointStraight[6], (float)_pointStraight[3].X);
        _pointStraight[4].Y = (double)ComputeYPosition(_pointStraight[1], _pointStraight[6], (float)_pointStraight[4].X);
        _pointStraight[5].Y = (double)ComputeYPosition(_pointStraight[1], _pointStraight[6], (float)_pointStraight[5].X);

        // Extra points one unit beyond each end extend the straight line outward.
        _pointStraight[0].X = _pointStraight[1].X - 1;
        _pointStraight[0].Y = _pointStraight[1].Y - 1;
        _pointStraight[7].X = _pointStraight[6].X + 1;
        _pointStraight[7].Y = _pointStraight[6].Y + 1;
    }

    //補正範囲・破線の座標を設定
    private void SetRangeAndDashedPoints(int svIndex, int sv)
    {
        // All three arrays are replaced by the logic's results, so the band follows the logic's
        // current zone edges and offsets.
        _pointDashed = logic.AdjustCurvePoints();
        _pointRangeMax = logic.UpperCurvePoints((CtmToneCurveLogic.AreaAdjustType)(svIndex));
        _pointRangeMin = logic.LowerCurvePoints((CtmToneCurveLogic.AreaAdjustType)(svIndex));
    }
    //点情設定
    static private void SetPoint(ref Point p0, ref Point p1)
    {
        p0.X = p1.X;
        p0.Y = p1.Y;
    }

    #endregion

    #region "描线处理"

    /// <summary>
    /// Rebuilds the reusable path as a smooth curve through the points. It then strokes the path,
    /// or closes and fills it when isFill is set.
    /// </summary>
    static void DrawLineImage(ICanvas canvas, PathF bPath, Color color, Point[] points, bool isFill)
    {
        canvas.StrokeSize = LINE_WIDTH;
        SetSmoothLine(bPath, points, false, true);
        if (isFill)
        {
            bPath.Close();
        }
        canvas.StrokeColor = color;
        if (isFill)
        {
            canvas.FillColor = color;
            canvas.FillPath(bPath);
        }
        else
        {
            canvas.DrawPath(bPath);
        }
    }

    static void DrawRangeImage(ICanvas canvas, PathF bPath, Color color, Point[] pointMax, Point[] pointMin)
    {
        // The first array is traced forward into a freshly trimmed path. The second is reversed
        // and appended without trimming, so the two curves run end to end and closing the path
        // outlines the band between them.
        SetSmoothLine(bPath, pointMax, false, true);
        int index = pointMin.Length;
        Point[] swap = new Point[index];
        for (int i = 0; i < index; i++)
        {
            swap[i] = pointMin[index - 1 - i];
        }
        SetSmoothLine(bPath, swap, true, false);
        bPath.Close();
        canvas.FillColor = color;
        canvas.FillPath(bPath);
    }

    private void DrawLine(ICanvas canvas)
    {
        // Reads the logic's current points on every repaint, so the line always matches the logic
        // without a cache here.
        DrawLineImage(canvas, _tmpBPathForLine, _colorLine, logic.AdjustCurvePoints(), false);
    }
    private void DrawWhiteLine(ICanvas canvas)
    {
        // No preset curve is drawn in batch display or when the logic reports none.
        if (BatchDisplay || !logic.isDrawPresetCurve)
        {
            return;
        }

        DrawLineImage(canvas, _tmpBPathForWhiteLine, Colors.White, logic.PresetCurvePoints, false);
    }
    void DrawRangeAndDashedLine(ICanvas canvas)
    {
        // Draws only after ChangeRangeAndDashedLine has received a zone index of 0 or more.
        if (_drawRange)
        {
            DrawRangeAndDashedLine(canvas, _dashedDraw, (CtmToneCurveLogic.AreaAdjustType)(_rangeSvIndex));
        }
    }

    void DrawRangeAndDashedLine(ICanvas canvas, bool isDrawDashed, CtmToneCurveLogic.AreaAdjustType areaAdjustType)
    {
        // The lower and upper curves from logic bound the translucent band for the zone.
        DrawRangeImage(canvas, _tmpBPathForLineMaxMin, _colorRange
            , logic.LowerCurvePoints(areaAdjustType), logic.UpperCurvePoints(areaAdjustType));
        _pointDashed = logic.AdjustCurvePoints();
        if (isDrawDashed)
        {
            // The dash pattern is set just before stroking the adjusted curve, after the band has
            // been filled.
            canvas.StrokeDashPattern = _tmpDashPattern;
            DrawLineImage(canvas, _tmpBPathForDashed, _colorLine, _pointDashed, false);
        }
    }

    private void ClearRangeAndDashedLine()
    {
        // Only clears the flag; the band disappears the next time viewImgRange is repainted.
        _drawRange = false;
    }

    /// <summary>
    /// 贝塞尔曲线使用此函数  --- 重  点
    /// </summary>
    private static void SetSmoothLine(PathF result, Point[] points, bool bReverse = false, bool bInit = true)
    {
        // Builds cubic Bézier segments through the points using the centripetal Catmull-Rom
        // conversion (alpha 0.5). For each point i, it takes the neighbours i-1, i+1 and i+2,
        // clamped to the array ends, and derives two control points from the distances between
        // them. eps guards the divisions when two of these points coincide.
        var eps = 0.00001;
        var alpha = 0.5;
        if (bInit)
        {
            // With bInit false, the new curve is appended to the segments already in the path.
            result.RemoveAllSegmentsAfter(0);
        }

        result.MoveTo((PointF)points[0]);

        var cp1 = new Point();
        var cp2 = new Point();
        for (var i = 0; i < points.Length; i++)
        {
            // Indexes are clamped at the ends, so at i = 0 the previous point equals the current
            // one, and the final iterations repeat the last point.
            var p2 = i + 1 >= points.Length ? points.Length - 1 : i + 1;
            var p3 = p2 + 1 >= points.Length ? points.Length - 1 : p2 + 1;
            var p1 = i - 1 < 0 ? 0 : i - 1;

            var p0 = points[p1];
            var p1Point = points[i];
            var p2Point = points[p2];
            var p3Point = points[p3];

            var d01 = Math.Sqrt(Math.Pow((p1Point.X - p0.X), 2) + Math.Pow((p1Point.Y - p0.Y), 2));
            var d12 = Math.Sqrt(Math.Pow((p2Point.X - p1Point.X), 2) + Math.Pow((p2Point.Y - p1Point.Y), 2));
            var d23 = Math.Sqrt(Math.Pow((p3Point.X - p2Point.X), 2) + Math.Pow((p3Point.Y - p2Point.Y), 2));

            var d01p = (float)(Math.Pow(d01, (alpha * 2)));
            var d01k = (float)(Math.Pow(d01, alpha));
            var d12p = (float)(Math.Pow(d12, (alpha * 2)));
            var d12k = (float)(Math.Pow(d12, alpha));
            var d23p = (float)(Math.Pow(d23, (alpha * 2)));
            var d23k = (float)(Math.Pow(d23, alpha));

            // When p0 and p1 coincide (always so at i = 0), the control point snaps to an anchor:
            // normally the next point, or the current point when bReverse is set.
            if (Math.Abs(d01) < eps)
            {
                cp1.X = bReverse ? p1Point.X : p2Point.X;
                cp1.Y = bReverse ? p1Point.Y : p2Point.Y;
            }
            else
            {
                // First control point from p0, p1 and p2, weighted by the powered distances d01
                // and d12 so that uneven spacing between points is taken into account.
                cp1.X = (p2Point.X * d01p - p0.X * d12p + p1Point.X * (2.0 * d01p + 3.0 * d01k * d12k + d12p)) / (3.0 * d01k * (d01k + d12k));
                cp1.Y = (p2Point.Y * d01p - p0.Y * d12p + p1Point.Y * (2.0 * d01p + 3.0 * d01k * d12k + d12p)) / (3.0 * d01k * (d01k + d12k));
            }

            // Same fallback at the far end, where the clamped p3 coincides with p2.
            if (Math.Abs(d23) < eps)
            {
                cp2.X = bReverse ? p1Point.X : p2Point.X;
                cp2.Y = bReverse ? p1Point.Y : p2Point.Y;
            }
            else
            {
                cp2.X = (p1Point.X * d23p - p3Point.X * d12p + p2Point.X * (2.0 * d23p + 3.0 * d23k * d12k + d12p)) / (3.0 * d23k * (d23k + d12k));
                cp2.Y = (p1Point.Y * d23p - p3Point.Y * d12p + p2Point.Y * (2.0 * d23p + 3.0 * d23k * d12k + d12p)) / (3.0 * d23k * (d23k + d12k));
            }

            // For interior segments, unless the first point's Y is exactly 135, both control
            // points are pulled halfway toward their own anchors while cp1's rounded Y exceeds
            // cp2's. For example, cp1.Y 40 with p1.Y 20 becomes 30. The loop stops after at most
            // six halvings.
            if (points[0].Y != 135d && i > 0 && i < points.Length - 1)
            {
                var y = (int)(cp1.Y + 0.5);
                var y2 = (int)(cp2.Y + 0.5);
                var cnt = 0;
                while (y > y2)
                {
                    cp1.X = (cp1.X - p1Point.X) * 0.5 + p1Point.X;
                    cp1.Y = (cp1.Y - p1Point.Y) * 0.5 + p1Point.Y;

                    cp2.X = (p2Point.X - cp2.X) * 0.5 + cp2.X;
                    cp2.Y = (p2Point.Y - cp2.Y) * 0.5 + cp2.Y;

                    y = (int)(cp1.Y + 0.5);
                    y2 = (int)(cp2.Y + 0.5);

                    if (cnt == 5) { break; }

                    cnt++;
                }
            }

            // Each iteration adds one segment ending at p2; the last iteration ends on the final
            // point again.
            result.CurveTo((PointF)(cp1), (PointF)(cp2), (PointF)(p2Point));

        }
    }

    #endregion

    #region "测试代码"

    /// <summary>
    /// Returns false and does nothing when all nine values match the cache. Otherwise it caches the
    /// values, pushes them to the logic, recomputes the straight-line points and repaints only the
    /// curve view.
    /// </summary>
    public bool ChangeLine(ushort rsv1, ushort rsv2, ushort rsv3, ushort rsv4, ushort rsv5, int svShadow, int svDark, int svLight, int svHighlight)
    {
        if (!IsChangeLine(rsv1, rsv2, rsv3, rsv4, rsv5, svShadow, svDark, svLight, svHighlight))
        {
            return false;
        }

        SetLineValues(rsv1, rsv2, rsv3, rsv4, rsv5, svShadow, svDark, svLight, svHighlight);
        SetStraightAndPathPoints();

        viewImgLine.Invalidate();
        return true;
    }

    /// <summary>
    /// Returns false without repainting when nothing differs. Otherwise a negative index hides the
    /// band, while any other index refreshes the band and dashed points from the logic and shows
    /// them; in both cases viewImgRange is invalidated.
    /// </summary>
    bool ChangeRangeAndDashedLine(int rangeSvIndex, ushort rangeRsvLL, ushort rangeRsvL, ushort rangeRsvR, ushort rangeRsvRR, bool dashedDraw, int dashedSv)
    {
        if (!IsChangeRangeAndDashedLine(rangeSvIndex, rangeRsvLL, rangeRsvL, rangeRsvR, rangeRsvRR, dashedDraw, dashedSv))
        {
            return false;
        }

        SetRangeAndDashedLineValues(rangeSvIndex, rangeRsvLL, rangeRsvL, rangeRsvR, rangeRsvRR, dashedDraw, dashedSv);
        if (rangeSvIndex < 0)
        {
            ClearRangeAndDashedLine();
        }
        else
        {
            SetRangeAndDashedPoints(rangeSvIndex, dashedSv);
            _drawRange = true;
        }

        viewImgRange.Invalidate();
        return true;
    }

    /// <summary>
    /// Lets a caller drive the band directly. isStart records the zone and base offset, and later
    /// calls with any other index return false. Each zone passes the four slider values around it,
    /// with 0 filling in past the ends, and the dashed curve is always requested.
    /// </summary>
    public bool DrawMovableArea(int index, int sv, bool isStart, ushort rsv1, ushort rsv2, ushort rsv3, ushort rsv4, ushort rsv5)
    {
        if (isStart)
        {
            _indexInMdown = index;
            _svInMdown = sv;
        }
        if (_indexInMdown != index)
        {
            return false;
        }

        bool ret = false;
        switch (_indexInMdown)
        {
            case 0:
                ret = ChangeRangeAndDashedLine(_indexInMdown, 0, rsv1, rsv2, rsv3, true, _svInMdown);
                break;
            case 1:
                ret = ChangeRangeAndDashedLine(_indexInMdown, rsv1, rsv2, rsv3, rsv4, true, _svInMdown);
                break;
            case 2:
                ret = ChangeRangeAndDashedLine(_indexInMdown, rsv2, rsv3, rsv4, rsv5, true, _svInMdown);
                break;
            case 3:
                ret = ChangeRangeAndDashedLine(_indexInMdown, rsv3, rsv4, rsv5, 0, true, _svInMdown);
                break;
        }
        return ret;
    }

    /// <summary>
    /// Resets the press state and hides the band.
    /// </summary>
    public void ClearMovableArea()
    {
        _indexInMdown = -1;
        _svInMdown = 0;
        ChangeRangeAndDashedLine(-1, 0, 0, 0, 0, false, 0);
    }

    #endregion

    #region "手势"

    /// <summary>
    /// Fixes the pressed zone from the touch position and remembers that zone's current offset as
    /// the base for drags. A point outside all zones stores index -1 and base 0.
    /// </summary>
    protected void HandleMouseDown(object sender, float x, float y)
    {
        if (!_toneEnable) { return; }

        _indexInMdown = ToSvIndexFromPoint(x, y);
        switch (_indexInMdown)
        {
            case 0:
                _svInMdown = _svShadow;
                break;
            case 1:
                _svInMdown = _svDark;
                break;
            case 2:
                _svInMdown = _svLight;
                break;
            case 3:
                _svInMdown = _svHighlight;
                break;
            default:
                _svInMdown = 0;
                break;
        }
    }

    /// <summary>
    /// Resets the press state in every case. The commit event and the hiding of the band happen
    /// only when a zone was pressed and a handler is attached.
    /// </summary>
    protected void HandleMouseUp(object sender)
    {
        if (!_toneEnable) { return; }

        if (_indexInMdown >= 0)
        {
            if (HandleRangeValueChangeCommit != null)
            {
                int sv = 0;
                switch (_indexInMdown)
                {
                    case 0:
                        sv = _svShadow;
                        break;
                    case 1:
                        sv = _svDark;
                        break;
                    case 2:
                        sv = _svLight;
                        break;
                    case 3:
                        sv = _svHighlight;
                        break;
                }
                // index is the zone 0–3, in the order shadow, dark, light, highlight, and sv is
                // that zone's offset after the drag.
                HandleRangeValueChangeCommit(this, _indexInMdown, sv);
                ChangeRangeAndDashedLine(-1, 0, 0, 0, 0, false, 0);

            }
        }
        _indexInMdown = -1;
        _svInMdown = 0;
    }

    /// <summary>
    /// Adds the drag distance, truncated toward zero, to the offset saved at press time and bounds
    /// the result to [min, max]. For example, base 5, delta 30.7 and range -20..20 give 35, which
    /// is bounded to 20.
    /// </summary>
    private int ToNewSv(int max, int min, float delta)
    {
        var sv = _svInMdown + (int)delta;
        if (max < sv)
        {
            return max;
        }
        if (sv < min)
        {
            return min;
        }
        return sv;
    }


    /// <summary>
    /// Each move recomputes from the press-time base instead of accumulating, so the offset equals
    /// the base plus the total drag distance. Only the pressed zone's offset changes, and the band
    /// is refreshed with that zone's neighbouring slider values and the dashed curve.
    /// </summary>
    protected void HandleMouseDragged(object sender, float yDeltaFromMDown)
    {
        if (!_toneEnable) { return; }

        // With no zone pressed a zero delta changes nothing, so the recomputation is skipped.
        if (0 == yDeltaFromMDown && _indexInMdown < 0) { return; }

        if (_indexInMdown >= 0)
        {
            var changed = false;
            switch (_indexInMdown)
            {
                case 0:
                    changed = ChangeLine(_rsv1, _rsv2, _rsv3, _rsv4, _rsv5, ToNewSv(_shadowOffsetMax, _shadowOffsetMin, yDeltaFromMDown), _svDark, _svLight, _svHighlight);
                    if (ChangeRangeAndDashedLine(_indexInMdown, 0, _rsv1, _rsv2, _rsv3, true, _svInMdown))
                    {
                        changed = true;
                    }
                    break;
                case 1:
                    changed = ChangeLine(_rsv1, _rsv2, _rsv3, _rsv4, _rsv5, _svShadow, ToNewSv(_darkOffsetMax, _darkOffsetMin, yDeltaFromMDown), _svLight, _svHighlight);
                    if (ChangeRangeAndDashedLine(_indexInMdown, _rsv1, _rsv2, _rsv3, _rsv4, true, _svInMdown))
                    {
                        changed = true;
                    }
                    break;
                case 2:
                    changed = ChangeLine(_rsv1, _rsv2, _rsv3, _rsv4, _rsv5, _svShadow, _svDark, ToNewSv(_lightOffsetMax, _lightOffsetMin, yDeltaFromMDown), _svHighlight);
                    if (ChangeRangeAndDashedLine(_indexInMdown, _rsv2, _rsv3, _rsv4, _rsv5, true, _svInMdown))
                    {
                        changed = true;
                    }
                    break;
                case 3:
                    changed = ChangeLine(_rsv1, _rsv2, _rsv3, _rsv4, _rsv5, _svShadow, _svDark, _svLight, ToNewSv(_highlightOffsetMax, _highlightOffsetMin, yDeltaFromMDown));
                    if (ChangeRangeAndDashedLine(_indexInMdown, _rsv3, _rsv4, _rsv5, 0, true, _svInMdown))
                    {
                        changed = true;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Edges are inclusive, so a point on a shared border matches the zone that is tested first.
    /// </summary>
    private bool IsPointOver(float x, float y, float L, float R, float T, float B)
    {
        if (L <= x && x <= R && T <= y && y <= B)
        {
            return true;
        }
        return false;
    }
    private int ToSvIndexFromPoint(float x, float y)
    {

        // The vertical extent is 0 to the image height; any point above or below it lies outside
        // all zones.
        float top = (float)(Math.Abs(_imageHeight));
        float left = 0;
        // Zone borders use a fixed 255 scale, not SlidersRangeMax. Width 256 with the defaults
        // gives borders at 64.25, 128.5 and 192.75. Zone 0 starts at 0 and zone 3 ends at the full
        // width, whatever rsv1 and rsv5 are.
        float rsv1x = (float)((_rsv2 / 255.0) * _imageWidth);
        float rsv2x = (float)((_rsv3 / 255.0) * _imageWidth);
        float rsv3x = (float)((_rsv4 / 255.0) * _imageWidth);
        float rsv4x = _imageWidth;

        // Zones are tested in order, so x = 64.25 exactly returns 0 rather than 1, and x beyond
        // the width returns -1.
        if (IsPointOver(x, y, left, rsv1x, 0, top))
        {
            return 0;
        }
        if (IsPointOver(x, y, rsv1x, rsv2x, 0, top))
        {
            return 1;
        }
        if (IsPointOver(x, y, rsv2x, rsv3x, 0, top))
        {
            return 2;
        }
        if (IsPointOver(x, y, rsv3x, rsv4x, 0, top))
        {
            return 3;
        }

        return -1;
    }

    /// <summary>
    /// Hovering shows the band for the zone under the pointer, without the dashed curve, and
    /// leaving all zones hides it. Further moves within the same zone do nothing, because
    /// ChangeRangeAndDashedLine skips identical values.
    /// </summary>
    protected void HandleMouseMoved(object sender, float x, float y)
    {
        if (!_toneEnable) { return; }

        var hoverSvIndex = ToSvIndexFromPoint(x, y);
        switch (hoverSvIndex)
        {
            case 0:
                ChangeRangeAndDashedLine(hoverSvIndex, 0, _rsv1, _rsv2, _rsv3, false, 0);
                break;
            case 1:
                ChangeRangeAndDashedLine(hoverSvIndex, _rsv1, _rsv2, _rsv3, _rsv4, false, 0);
                break;
            case 2:
                ChangeRangeAndDashedLine(hoverSvIndex, _rsv2, _rsv3, _rsv4, _rsv5, false, 0);
                break;
            case 3:
                ChangeRangeAndDashedLine(hoverSvIndex, _rsv3, _rsv4, _rsv5, 0, false, 0);
                break;
            default:
                ChangeRangeAndDashedLine(-1, 0, 0, 0, 0, false, 0);
                break;
        }
    }

    protected void HandleMouseExited(object sender)
    {
        if (!_toneEnable) { return; }

        // While a zone is pressed, the band stays visible even when the pointer leaves.
        if (_indexInMdown >= 0)
        {
            return;
        }
        ChangeRangeAndDashedLine(-1, 0, 0, 0, 0, false, 0);
    }

    #endregion

    public void UpdateDisplay()
    {

    }

    #region 柱状图
    /// <summary>
    /// Rebuilds one path holding all 128 bars and fills it in a single call.
    /// </summary>
    private void DrawHistogram(ICanvas canvas)
    {
        _tmpBPathForHistogram.RemoveAllSegmentsAfter(0);
        for (int cnt = 0; cnt < _histogramData.Length; cnt++)
        {
            DrawHistogramBar(cnt, _histogramData[cnt]);
        }

        canvas.FillColor = _colorHistogram;
        canvas.FillPath(_tmpBPathForHistogram);
    }

    private void DrawHistogramBar(int col, byte value)
    {
        // Bars are bottom-aligned, each width/128 wide, with a height equal to the raw byte value
        // capped at the image height. For example, width 256, column 10, value 200 and height 150
        // give a bar at x 20, 2 wide, that fills the full 150.
        float x = (col * _imageWidth) / HISTOGRAM_DATA_LEN;
        float height = value;
        if (height > _imageHeight)
        {
            height = _imageHeight;
        }
        _tmpRectForHistogram.X = x;
        _tmpRectForHistogram.Y = _imageHeight - height;
        _tmpRectForHistogram.Width = _barWidthForHistgogram;
        _tmpRectForHistogram.Height = height;

        _tmpBPathForHistogram.AppendRectangle((RectF)_tmpRectForHistogram);
    }

    /// <summary>
    /// Accepts exactly 128 values only, and returns true only when it repaints. The values are
    /// copied into the control's own array, so later changes to the caller's array are not drawn.
    /// </summary>
    public bool ChangeHistogram(byte[] histogramData)
    {
        if (histogramData == null || histogramData.Length != HISTOGRAM_DATA_LEN)
        {
            return false;
        }
        if (!IsChangeHistogram(histogramData))
        {
            return false;
        }

        SetHistogramData(histogramData);
        viewImgHistogram.Invalidate();
        return true;
    }

    #endregion

    /// <summary>
    /// Besides setting the touch flag, this shows the grey-out view and hides the four drawing
    /// views when disabled, and does the reverse when enabled.
    /// </summary>
    public void ToneEbnable(bool enabled)
    {
        _toneEnable = enabled;

        if (_viewImgGrayOut != null)
        {
            _viewImgGrayOut.IsVisible = !enabled;
        }
        if (viewImgHistogram != null)
        {
            viewImgHistogram.IsVisible = enabled;
        }
        if (viewImgLine != null)
        {
            viewImgLine.IsVisible = enabled;
        }

        if (viewImgRange != null)
        {
            viewImgRange.IsVisible = enabled;
        }
        if (viewImgWhiteLine != null)
        {
            viewImgWhiteLine.IsVisible = enabled;
        }

    }

    /**
     *点情報が変更されているかチェック
     */
    private bool IsChangeHistogram(byte[] histogramData)
    {
        // Stops at the first differing value; ChangeHistogram has already checked that the lengths
        // match.
        for (int cnt = 0; cnt < _histogramData.Length; cnt++)
        {
            if (_histogramData[cnt] != histogramData[cnt])
            {
                return true;
            }
        }
        return false;
    }

    //点情報を設定
    private void SetHistogramData(byte[] histogramData)
    {
        for (int cnt = 0; cnt < _histogramData.Length; cnt++)
        {
            _histogramData[cnt] = histogramData[cnt];
        }
    }

    //点情報を設定
    private void InitHistogramData(byte initData)
    {
        for (int cnt = 0; cnt < _histogramData.Length; cnt++)
        {
            _histogramData[cnt] = initData;
        }
    }

    #region 嵌套类

    /// <summary>
    /// 自定义绘图套件
    /// </summary>
    class GraphicDrawable : IDrawable
    {
        /// <summary>
        /// 绘图事件
        /// </summary>
        public delegate void DrawHandler(ICanvas canvas);

        /// <summary>
        /// Holds the handler given to the constructor. Draw ignores the dirty rectangle and
        /// repaints through this handler every time.
        /// </summary>
        internal event DrawHandler HandleDraw;
        /// <summary>
        /// 构造方法中绑定一个绘图事件，对应nib的DrawRect方法事件
        /// </summary>
        public GraphicDrawable(DrawHandler handle)
        {
            HandleDraw += handle;
        }

        /// <summary>
        /// Draw is the entry point for the Drawable, called by the platform's native code that has created an instance of MauiGraphicsView
        /// implements <see cref="IDrawable"/>
        /// 绘图入口函数,实现IDrawable接口
        /// </summary>
        public void Draw(ICanvas canvas, RectF dirtyRect)
        {
            /** 绘图事件分发，如果有事件绑定则分发绘图事件**/
            if (HandleDraw != null)
            {
                HandleDraw(canvas);
            }
        }
    }

    #endregion

    #region 事件

    // 調整値変更通知デリゲート
    public delegate void RangeValuesChangeCommitHandler(object sender, int index, int sv);


    // マウスリスナーデリゲート
    public delegate void MouseDownHandler(object sender, float x, float y);
    public delegate void MouseDraggedHandler(object sender, float yDeltaFromMDown);
    public delegate void MouseExitedHandler(object sender);
    public delegate void MouseMovedHandler(object sender, float x, float y);
    public delegate void MouseUpHandler(object sender);

    #endregion
}
