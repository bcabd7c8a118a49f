/*
 * Renders an interactive tone-curve graph on stacked GraphicsViews: a histogram backdrop, colored
 * Bézier segments, a shadowed white composite curve and translucent range bands, all drawn from
 * point arrays held in fields of this partial class. Most setters forward to tone_curve_operation,
 * and assigning AdjustmentParameters replaces that object and subscribes to its range-change
 * event. Touch and hover on viewOver are hit-tested against the curve point buttons to choose a
 * drag target. Drags go to the logic object, UpdateDisplay then repaints, and a commit carrying
 * the shadow and highlight points is raised for senders whose ClassId is "Range". Resizing
 * rebuilds the path arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.UiParts.ToneCurve.Logics;
using static LanveNor.UiParts.ToneCurve.Logics.CtmToneCurveLogic;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Driver;
using Colors = Microsoft.Maui.Graphics.Colors;
using CoreGraphics;

namespace LanveNor.Ui.Control;

[System.ComponentModel.DesignerCategory("")]
public partial class CtmToneCurveRect : ContentView
{
    
    public bool Enabled
    {
        set
        {
        }
    }
    
    /// <summary>
    /// Raised with the logic object's ShadowPoint and HilitePoint (0 when there is no logic object)
    /// after a range change whose sender has ClassId "Range". It can come either from the logic
    /// object's event or from a drag handled here.
    /// </summary>
    internal event RangeValuesChangeCommitHandler HandleRangeValueChangeCommit;

    public bool BatchDisplay
    {
        set
        {
            // Writes the field directly on whichever logic object is current, so a later
            // AdjustmentParameters assignment leaves this value behind on the old object.
            tone_curve_operation._batchDisplay = value;
        }
    }

    /// <summary>
    /// Has no initializer and is assigned only by CapabilityData. UpdateDisplay reads it for the
    /// live-view mode and the shadow limits and copes with it being null.
    /// </summary>
    private ClassDllCapabilityData _capabilityData;

    /// <summary>
    /// Set data contract
    /// <para> - Range ToneCurveAdjust(0-96) </para>
    /// </summary>
    public ClassAdjustmentParameters AdjustmentParameters
    {
        set
        {
            // Replaces the previous logic object. Values sent earlier through the forwarding
            // setters stay with the old instance, so those setters have to be applied again
            // afterwards.
            tone_curve_operation = new CtmToneCurveLogic(value);
            // The handler redraws before raising the commit, so the graph already shows the new
            // values when listeners react. The sender is cast to View because its ClassId decides
            // whether the commit is raised.
            tone_curve_operation.HandleRangeValueChange += (object sender, int slValue, int rangeValue, AreaAdjustType areaAdjustType) =>
            {
                UpdateDisplay();
                View gra = (View)sender;

                if (gra.ClassId == "Range")
                {
                    HandleRangeValueChangeCommit?.Invoke(tone_curve_operation?.ShadowPoint ?? 0, tone_curve_operation?.HilitePoint ?? 0, areaAdjustType);
                }
            };

        }
    }

    public ClassDllCapabilityData CapabilityData
    {
        set
        {
            // The capability object is stored before its limits are forwarded. If RangeRsvMax is
            // 0, the SlidersRangeMax setter throws, leaving _capabilityData replaced but the
            // shadow and highlight offsets not forwarded.
            _capabilityData = value;

            SlidersRangeMax = _capabilityData.RangeRsvMax;
            ShadowOffsetMin = _capabilityData.ShadowOffsetMin;
            ShadowOffsetMax = _capabilityData.ShadowOffsetMax;
            HighlightOffsetMin = _capabilityData.HilightOffsetMin;
            HighlightOffsetMax = _capabilityData.HilightOffsetMax;
        }
    }

    public CtmToneCurveRect()
    {
        InitializeComponent();
        Initialize();
    }

    private void Initialize()
    {
        // Each GraphicDrawable wraps one draw method, so each GraphicsView paints exactly one
        // layer. The range layer gets its drawable later, from UpdateDisplay.
        viewImgHistogram.Drawable = new GraphicDrawable(DrawHistogram);
        viewImgWhiteLine.Drawable = new GraphicDrawable(DrawWhiteLine);
        viewImgLine.Drawable = new GraphicDrawable(DrawLine);

        this.SizeChanged += (object sender, EventArgs e) =>
        {
            // The anchor coordinates depend on the control's size, so the grouped path arrays are
            // rebuilt on every resize.
            SetStraightAndPathPoints();
        };

        
        // Entering hover raises the control to full opacity, and ending hover drops it back to
        // half.
        viewOver.StartHoverInteraction += (object sender, TouchEventArgs evt) =>
        {
            Opacity = 1.0f;
        };
        
        // EndHoverInteraction has two subscribers: this one dims the control, and the one further
        // down clears the hover hit state.
        viewOver.EndHoverInteraction += (object sender, EventArgs evt) =>
        {
            Opacity = 0.5f;
        };

        viewOver.StartInteraction += (object sender, TouchEventArgs evt) =>
        {
            // Only the first touch point is used for hit-testing.
            HandleMouseDown(sender, (float)evt.Touches[ 0 ].X, (float)evt.Touches[ 0 ].Y);
        };

        viewOver.EndInteraction += (object sender, TouchEventArgs evt) =>
        {
            HandleMouseUp(sender);
        };

        viewOver.DragInteraction += (object sender, TouchEventArgs evt) =>
        {
            // Passes the touch's X coordinate as the drag amount. HandleMouseDragged negates it
            // before handing it to the logic object.
            HandleMouseDragged(sender, (float)evt.Touches[ 0 ].X);
        };

        viewOver.MoveHoverInteraction += (object sender, TouchEventArgs evt) =>
        {
            HandleMouseMoved(sender, (float)evt.Touches[ 0 ].X, (float)evt.Touches[ 0 ].Y);
        };

        viewOver.EndHoverInteraction += (object sender, EventArgs evt) =>
        {
            HandleMouseExited(sender);
        };
    }
    
    /// <summary>
    /// These public wrappers mirror the viewOver handlers for callers that route events themselves.
    /// MouseExited only dims the control and leaves the hover state as it is.
    /// </summary>
    public void MouseExited(object sender, EventArgs theEvent)
    {
        Opacity = 0.5f;
    }
    
    public void MouseMoved(object sender, TouchEventArgs theEvent)
    {
        HandleMouseMoved(sender, (float)theEvent.Touches[0].X, (float)theEvent.Touches[0].Y);
    }
    
    public void MouseDown(object sender, TouchEventArgs theEvent)
    {
        HandleMouseDown(sender, (float)theEvent.Touches[0].X, (float)theEvent.Touches[0].Y);
    }
    
    public void MouseUp(object sender, TouchEventArgs theEvent)
    {
        HandleMouseUp(sender);
    }
    
    public void MouseDragged(object sender, TouchEventArgs theEvent)
    {
        HandleMouseDragged(sender, (float)theEvent.Touches[0].X);
    }

    #region EVENT (define as a wrapping property for necessity when data was reconstructed)

    /// <summary>
    /// Setters in this region have no getter and only forward to the current logic object. They
    /// must follow any AdjustmentParameters assignment to take effect on the new object.
    /// </summary>
    public ushort SlidersRangeMax
    {
        set
        {
            // A zero maximum is rejected with an exception before anything reaches the logic
            // object.
            if (value == 0)
            {
                throw new Exception("The value of SlidersRangeMax is not defined.");
            }

            tone_curve_operation.SlidersRangeMax = value;
        }
    }

    public int ShadowOffsetMax
    {
        set
        {
            tone_curve_operation.ShadowOffsetMax = value;
        }
    }

    public int ShadowOffsetMin
    {
        set
        {
            tone_curve_operation.ShadowOffsetMin = value;
        }
    }

    public int DarkOffsetMax
    {
        set
        {
            tone_curve_operation.DarkOffsetMax = value;
        }
    }

    public int DarkOffsetMin
    {
        set
        {
            tone_curve_operation.DarkOffsetMin = value;
        }
    }

    public int LightOffsetMax
    {
        set
        {
            tone_curve_operation.LightOffsetMax = value;
        }
    }

    public int LightOffsetMin
    {
        set
        {
            tone_curve_operation.LightOffsetMin = value;
        }
    }

    public int HighlightOffsetMax
    {
        set
        {
            tone_curve_operation.HighlightOffsetMax = value;
        }
    }

    public int HighlightOffsetMin
    {
        set
        {
            tone_curve_operation.HighlightOffsetMin = value;
        }
    }

    public bool EnabledShadow
    {
        set
        {
            tone_curve_operation.EnabledShadow = value;
        }
    }

    public bool EnabledDark
    {
        set
        {
            tone_curve_operation.EnabledDark = value;
        }
    }

    public bool EnabledLight
    {
        set
        {
            tone_curve_operation.EnabledLight = value;
        }
    }

    public bool EnabledHighlight
    {
        set
        {
            tone_curve_operation.EnabledHighlight = value;
        }
    }

    #endregion

    #region PUBLIC

    /// <summary>
    /// Sets the view.
    /// </summary>
    public void AwakeFromNib()
    {
        // Feeds an all-zero frame into the moving average, then overwrites all eight frames with
        // 16. The histogram therefore starts flat at 16, while the ring index stays advanced by
        // one from the first call.
        SetHistogramData(new byte[256]);

        InitHistogramData(16);

        UpdateDisplay();
    }

    #endregion

    #region PROTECTED

    /// <summary>
    /// Disposes the specified disposing.
    /// </summary>
    /// <param name="disposing">If set to <c>true</c> disposing.</param>
    protected void Dispose(bool disposing)
    {
    }

    /// <summary>
    /// Offsets five reference values by the area switches and clamps each to the logic object's
    /// slider limits; the middle value uses the truncated mean of the dark and light switches.
    /// Example: dark 3 and light −4 give svMid = (−1)/2 = 0. rsv1 = 10 with shadow −15 gives −5,
    /// which clamps to a lower limit of 0.
    /// </summary>
    private void SetLineValues(ushort rsv1, ushort rsv2, ushort rsv3, ushort rsv4, ushort rsv5, int svShadow, int svDark, int svLight, int svHighlight)
    {
        int svMid = (svDark + svLight) / 2;

        int lv1 = (int)rsv1 + svShadow;
        int lv2 = (int)rsv2 + svDark;
        int lv3 = (int)rsv3 + svMid;
        int lv4 = (int)rsv4 + svLight;
        int lv5 = (int)rsv5 + svHighlight;

        int min = tone_curve_operation.SlidersLimitLower;
        int max = tone_curve_operation.SlidersLimitUpper;
        tone_curve_operation.LineValue1 = (lv1 < min) ? (ushort)min : (lv1 > max) ? (ushort)max : (ushort)lv1;
        tone_curve_operation.LineValue2 = (lv2 < min) ? (ushort)min : (lv2 > max) ? (ushort)max : (ushort)lv2;
        tone_curve_operation.LineValue3 = (lv3 < min) ? (ushort)min : (lv3 > max) ? (ushort)max : (ushort)lv3;
        tone_curve_operation.LineValue4 = (lv4 < min) ? (ushort)min : (lv4 > max) ? (ushort)max : (ushort)lv4;
        tone_curve_operation.LineValue5 = (lv5 < min) ? (ushort)min : (lv5 > max) ? (ushort)max : (ushort)lv5;
        // The raw switch values are stored unclamped, unlike the line values above.
        tone_curve_operation.ShadowSwitch = svShadow;
        tone_curve_operation.DarkSwitch = svDark;
        tone_curve_operation.LightSwitch = svLight;
        tone_curve_operation.HighlightSwitch = svHighlight;

        // SetPoint shifts each pair by the margins in place, so the six control-point pairs must
        // still be in graph-local units at this point. Running it twice on the same pair adds the
        // margins twice.
        SetPoint(ref _pGraphCp11, ref _pGraphCp12);
        SetPoint(ref _pGraphCp21, ref _pGraphCp22);
        SetPoint(ref _pGraphCp31, ref _pGraphCp32);
        SetPoint(ref _pGraphCp41, ref _pGraphCp42);
        SetPoint(ref _pGraphCp51, ref _pGraphCp52);
        SetPoint(ref _pGraphCp61, ref _pGraphCp62);
    }

    /// <summary>
    /// Only indexes 1 and 4 are accepted, and anything else throws before the logic object is
    /// touched. The dashed offset goes to the outer-left value for index 1 and to the outer-right
    /// value for index 4.
    /// </summary>
    private void SetRangeAndDashedLineValues(int rangeSvIndex, ushort rangeRsvLL, ushort rangeRsvL, ushort rangeRsvR, ushort rangeRsvRR, bool dashedDraw, int dashedSv)
    {
        switch (rangeSvIndex)
        {
            case 1:
                // The cast and the compound add wrap modulo 65536, so a negative offset subtracts:
                // 10 + (ushort)−3 = 10 + 65533 = 65543, which is stored as 7. An offset larger
                // than the value wraps to a large number, which the upper clamp then catches.
                rangeRsvLL += (ushort)dashedSv;
                break;
            case 4:
                rangeRsvRR += (ushort)dashedSv;
                break;
            default:
                throw new Exception("INVALID RANGE INDEX");
        }

        int min = tone_curve_operation.SlidersLimitLower;
        int max = tone_curve_operation.SlidersLimitUpper;
        // The values are unsigned, so the lower clamp only has an effect when SlidersLimitLower is
        // above zero.
        tone_curve_operation.RangeValueLL = (rangeRsvLL < min) ? (ushort)min : (rangeRsvLL > max) ? (ushort)max : rangeRsvLL;
        tone_curve_operation.RangeValueL = (rangeRsvL < min) ? (ushort)min : (rangeRsvL > max) ? (ushort)max : rangeRsvL;
        tone_curve_operation.RangeValueR = (rangeRsvR < min) ? (ushort)min : (rangeRsvR > max) ? (ushort)max : rangeRsvR;
        tone_curve_operation.RangeValueRR = (rangeRsvRR < min) ? (ushort)min : (rangeRsvRR > max) ? (ushort)max : rangeRsvRR;

        tone_curve_operation.DashedDraw = dashedDraw;

        // The point geometry is rebuilt from the same index, which again must be 1 or 4.
        SetRangeAndDashedPoints(rangeSvIndex, dashedSv);
    }

    /// <summary>
    /// Builds the straight guide endpoints and the grouped point arrays from the control-point
    /// fields. Point is a struct, so every entry is a copy, and later changes to the anchors show
    /// up only after this runs again (on resize in this file).
    /// </summary>
    private void SetStraightAndPathPoints()
    {
        float x = tone_curve_operation.Dot3;
        float y = tone_curve_operation.Dot2;
        // Dot3 places the first end on the left edge and Dot2 places the second along the top
        // line. For example, Dot3 = 0.25 gives y = PROMARGIN_B + 0.75 × GRAPH_H.
        _pStraightPoints[ 0 ] = new Point(PROMARGIN_L, (1.0f - x) * GRAPH_H + PROMARGIN_B);
        _pStraightPoints[ 1 ] = new Point((1.0f - y) * GRAPH_W + PROMARGIN_L, PROMARGIN_B);

        // background
        _pPathPoints[ 0 ] = new Point[] { new(_pGraphCp11.X, _pGraphCp11.Y), new(_pGraphCp12.X, _pGraphCp12.Y), new(_pGraphCp21.X, _pGraphCp21.Y), new(_pGraphCp22.X, _pGraphCp22.Y) };
        // Each group joins pair n to pair n+1, so neighbouring groups share one pair and the five
        // segments run end to start.
        _pPathPoints[ 1 ] = new Point[] { new(_pGraphCp21.X, _pGraphCp21.Y), new(_pGraphCp22.X, _pGraphCp22.Y), new(_pGraphCp31.X, _pGraphCp31.Y), new(_pGraphCp32.X, _pGraphCp32.Y) };
        _pPathPoints[ 2 ] = new Point[] { new(_pGraphCp31.X, _pGraphCp31.Y), new(_pGraphCp32.X, _pGraphCp32.Y), new(_pGraphCp41.X, _pGraphCp41.Y), new(_pGraphCp42.X, _pGraphCp42.Y) };
        _pPathPoints[ 3 ] = new Point[] { new(_pGraphCp41.X, _pGraphCp41.Y), new(_pGraphCp42.X, _pGraphCp42.Y), new(_pGraphCp51.X, _pGraphCp51.Y), new(_pGraphCp52.X, _pGraphCp52.Y) };
        _pPathPoints[ 4 ] = new Point[] { new(_pGraphCp51.X, _pGraphCp51.Y), new(_pGraphCp52.X, _pGraphCp52.Y), new(_pGraphCp61.X, _pGraphCp61.Y), new(_pGraphCp62.X, _pGraphCp62.Y) };

        // Ctrl1 holds the six pairs on their own. Ctrl2 holds the five links from the second point
        // of one pair to the first point of the next pair.
        _pPathPointsCtrl1[ 0 ] = new Point[] { new(_pGraphCp11.X, _pGraphCp11.Y), new(_pGraphCp12.X, _pGraphCp12.Y) };
        _pPathPointsCtrl1[ 1 ] = new Point[] { new(_pGraphCp21.X, _pGraphCp21.Y), new(_pGraphCp22.X, _pGraphCp22.Y) };
        _pPathPointsCtrl1[ 2 ] = new Point[] { new(_pGraphCp31.X, _pGraphCp31.Y), new(_pGraphCp32.X, _pGraphCp32.Y) };
        _pPathPointsCtrl1[ 3 ] = new Point[] { new(_pGraphCp41.X, _pGraphCp41.Y), new(_pGraphCp42.X, _pGraphCp42.Y) };
        _pPathPointsCtrl1[ 4 ] = new Point[] { new(_pGraphCp51.X, _pGraphCp51.Y), new(_pGraphCp52.X, _pGraphCp52.Y) };
        _pPathPointsCtrl1[ 5 ] = new Point[] { new(_pGraphCp61.X, _pGraphCp61.Y), new(_pGraphCp62.X, _pGraphCp62.Y) };

        _pPathPointsCtrl2[ 0 ] = new Point[] { new(_pGraphCp12.X, _pGraphCp12.Y), new(_pGraphCp21.X, _pGraphCp21.Y) };
        _pPathPointsCtrl2[ 1 ] = new Point[] { new(_pGraphCp22.X, _pGraphCp22.Y), new(_pGraphCp31.X, _pGraphCp31.Y) };
        _pPathPointsCtrl2[ 2 ] = new Point[] { new(_pGraphCp32.X, _pGraphCp32.Y), new(_pGraphCp41.X, _pGraphCp41.Y) };
        _pPathPointsCtrl2[ 3 ] = new Point[] { new(_pGraphCp42.X, _pGraphCp42.Y), new(_pGraphCp51.X, _pGraphCp51.Y) };
        _pPathPointsCtrl2[ 4 ] = new Point[] { new(_pGraphCp52.X, _pGraphCp52.Y), new(_pGraphCp61.X, _pGraphCp61.Y) };

        // Four single-point arrays: the third pair's two points and the matching Tl31 and Tr32
        // anchors.
        _pPathPointsDash[ 0 ] = new Point[] { new(_pGraphCp31.X, _pGraphCp31.Y) };
        _pPathPointsDash[ 1 ] = new Point[] { new(_pGraphTl31.X, _pGraphTl31.Y) };
        _pPathPointsDash[ 2 ] = new Point[] { new(_pGraphCp32.X, _pGraphCp32.Y) };
        _pPathPointsDash[ 3 ] = new Point[] { new(_pGraphTr32.X, _pGraphTr32.Y) };
    }

    /// <summary>
    /// Builds the range-band polygons and the dashed guide points from the anchor fields, mirrored
    /// according to svIndex. A value other than 1 or 4 throws, but only after the control lines and
    /// control points have already been written.
    /// </summary>
    private void SetRangeAndDashedPoints(int svIndex, int sv)
    {
        // control line
        _pRangePointsCtrl[ 0 ] = new Point[] { new(_pGraphTl21.X, _pGraphTl21.Y), new(_pGraphTr21.X, _pGraphTr21.Y) };
        _pRangePointsCtrl[ 1 ] = new Point[] { new(_pGraphTl31.X, _pGraphTl31.Y), new(_pGraphTr31.X, _pGraphTr31.Y) };
        _pRangePointsCtrl[ 2 ] = new Point[] { new(_pGraphTl41.X, _pGraphTl41.Y), new(_pGraphTr41.X, _pGraphTr41.Y) };
        // Three control points sit on the bottom line, centred half a graph width right of Tl31
        // and spaced two thirds of a button width apart.
        _pBlackAndDashedPointsCtrl[ 0 ] = new Point(_pGraphTl31.X + GRAPH_W / 2 - BUTTON_W * 2 / 3, GRAPH_H + PROMARGIN_B);
        _pBlackAndDashedPointsCtrl[ 1 ] = new Point(_pGraphTl31.X + GRAPH_W / 2, GRAPH_H + PROMARGIN_B);
        _pBlackAndDashedPointsCtrl[ 2 ] = new Point(_pGraphTl31.X + GRAPH_W / 2 + BUTTON_W * 2 / 3, GRAPH_H + PROMARGIN_B);

        // range line
        Point[] points1stMax = new Point[] { _pGraphTl21, _pGraphTl11, new Point(_pGraphTr21.X, GRAPH_H + PROMARGIN_B) };
        // The inner triangles repeat their first point last. DrawRangeImage joins max[0..2] to
        // min[2..0], so each max/min pair becomes a quadrilateral between two anchors.
        Point[] points2ndMin = new Point[] { _pGraphTl21, _pGraphTl22, _pGraphTl21 };
        Point[] points2ndMax = new Point[] { _pGraphTr21, _pGraphTr22, _pGraphTr21 };
        Point[] points3rdMin = new Point[] { _pGraphTl31, _pGraphTl32, _pGraphTl31 };
        Point[] points3rdMax = new Point[] { _pGraphTr31, _pGraphTr32, _pGraphTr31 };
        Point[] points4thMin = new Point[] { _pGraphTl41, _pGraphTl42, _pGraphTl41 };
        Point[] points4thMax = new Point[] { _pGraphTr41, _pGraphTr42, _pGraphTr41 };
        Point[] points5thMin = new Point[] { _pGraphTr41, _pGraphTr51, new Point(_pGraphTr41.X, GRAPH_H + PROMARGIN_B) };
        // points5thMax has four points, and DrawRangeImage reads only the first three.
        Point[] points5thMax = new Point[] { new(PROMARGIN_L, GRAPH_H + PROMARGIN_B), _pGraphTr61, _pGraphTr51, new(_pGraphTr51.X, GRAPH_H + PROMARGIN_B) };

        switch (svIndex)
        {
            case 1:
                _pPathPointsRange1Max = points1stMax;
                _pPathPointsRange2Min = points2ndMin;
                _pPathPointsRange2Max = points2ndMax;
                _pPathPointsRange3Min = points3rdMin;
                _pPathPointsRange3Max = points3rdMax;
                _pPathPointsRange4Min = points4thMin;
                _pPathPointsRange4Max = points4thMax;
                _pPathPointsRange5Min = points5thMin;
                _pPathPointsRange5Max = points5thMax;
                _pBlackAndDashedPoints = new Point[] { new(_pGraphTl21.X, GRAPH_H + PROMARGIN_B), new(_pGraphCp21.X, GRAPH_H + PROMARGIN_B),
                        new(_pGraphTl31.X, GRAPH_H + PROMARGIN_B), new(_pGraphCp31.X, GRAPH_H + PROMARGIN_B),new(_pGraphTr31.X, GRAPH_H + PROMARGIN_B),
                        new(_pGraphCp42.X, GRAPH_H + PROMARGIN_B), new(_pGraphTr41.X, GRAPH_H + PROMARGIN_B) };
                _pBlackAndDashedPoints1st = points1stMax;
                _pBlackAndDashedPoints5th = new Point[] { new(_pGraphTr41.X, GRAPH_H + PROMARGIN_B), new(_pGraphTr51.X, GRAPH_H + PROMARGIN_B), new(_pGraphTr61.X, GRAPH_H + PROMARGIN_B) };
                break;
            case 4:
                // Index 4 mirrors the bands. Reversing (a, b, a) leaves it unchanged, so for the
                // inner bands only the swap of min and max matters, while the outer first and
                // fifth arrays really change order.
                _pPathPointsRange1Max = points1stMax.Reverse().ToArray();
                _pPathPointsRange2Min = points2ndMax.Reverse().ToArray();
                _pPathPointsRange2Max = points2ndMin.Reverse().ToArray();
                _pPathPointsRange3Min = points3rdMax.Reverse().ToArray();
                _pPathPointsRange3Max = points3rdMin.Reverse().ToArray();
                _pPathPointsRange4Min = points4thMax.Reverse().ToArray();
                _pPathPointsRange4Max = points4thMin.Reverse().ToArray();
                _pPathPointsRange5Min = points5thMax.Reverse().ToArray();
                _pPathPointsRange5Max = points5thMin.Reverse().ToArray();
                _pBlackAndDashedPoints = new Point[] { new(_pGraphTl21.X, GRAPH_H + PROMARGIN_B), new(_pGraphCp21.X, GRAPH_H + PROMARGIN_B),
                        new(_pGraphTl31.X, GRAPH_H + PROMARGIN_B), new(_pGraphCp31.X, GRAPH_H + PROMARGIN_B),new(_pGraphTr31.X, GRAPH_H + PROMARGIN_B),
                        new(_pGraphCp42.X, GRAPH_H + PROMARGIN_B), new(_pGraphTr41.X, GRAPH_H + PROMARGIN_B) };
                _pBlackAndDashedPoints1st = points1stMax.Reverse().ToArray();
                _pBlackAndDashedPoints5th = new Point[] { new(_pGraphTr41.X, GRAPH_H + PROMARGIN_B), new(_pGraphTr51.X, GRAPH_H + PROMARGIN_B), new(_pGraphTr61.X, GRAPH_H + PROMARGIN_B) };
                break;
            default:
                throw new Exception("Invalid Range Index");
        }

        // Eighteen points in six groups of three: a point on the top line at a curve x, the curve
        // point itself, and a point on the bottom line.
        _pDashedPoints = new Point[]
        {
            new(PROMARGIN_L, PROMARGIN_B), _pGraphCp11, new(_pGraphCp12.X, GRAPH_H + PROMARGIN_B),
            new(_pGraphCp21.X, PROMARGIN_B), _pGraphCp22, new(_pGraphCp12.X, GRAPH_H + PROMARGIN_B),
            new(_pGraphCp31.X, PROMARGIN_B), _pGraphCp32, new(_pGraphCp32.X, GRAPH_H + PROMARGIN_B),
            new(_pGraphCp41.X, PROMARGIN_B), _pGraphCp42, new(_pGraphCp51.X, GRAPH_H + PROMARGIN_B),
            new(_pGraphCp51.X, PROMARGIN_B), _pGraphCp52, new(_pGraphCp62.X, GRAPH_H + PROMARGIN_B),
            new(_pGraphCp61.X, PROMARGIN_B), _pGraphCp62, new(PROMARGIN_L + GRAPH_W, GRAPH_H + PROMARGIN_B),
        };
        // Index 1 pulls the fourth group onto the Tl22 anchor. Index 4 pulls the same group onto
        // the Tr anchors. Both also rewrite entry 9, and the last assignment wins.
        switch (svIndex)
        {
            case 1:
                _pDashedPoints[ 3 * 3 ] = _pGraphTl22;
                // Entry 11 moves to Tl22's x on the bottom line.
                _pDashedPoints[ 3 * 3 + 2 ] = new Point(_pGraphTl22.X, GRAPH_H + PROMARGIN_B);
                _pDashedPoints[ 9 ] = _pGraphTl32;
                break;
            case 4:
                _pDashedPoints[ 3 * 3 ] = _pGraphTr41;
                // For index 4, entry 11 keeps its own x (Cp51's) and is placed on the bottom line.
                _pDashedPoints[ 3 * 3 + 2 ] = new Point(_pDashedPoints[ 3 * 3 + 2 ].X, GRAPH_H + PROMARGIN_B);
                _pDashedPoints[ 9 ] = _pGraphTr31;
                break;
            default:
                throw new Exception("Invalid Range Index");
        }
    }

    /// <summary>
    /// Converts a pair of graph-local points to canvas coordinates by rounding each coordinate
    /// (Math.Round, ties to even) and adding PROMARGIN_L to x and PROMARGIN_B to y. For example,
    /// (12.5, 40.6) with margins 8 and 4 becomes (20, 45).
    /// </summary>
    private static void SetPoint(ref Point p0, ref Point p1)
    {
        p0.X = PROMARGIN_L + (float)Math.Round(p0.X);
        p0.Y = PROMARGIN_B + (float)Math.Round(p0.Y);
        p1.X = PROMARGIN_L + (float)Math.Round(p1.X);
        p1.Y = PROMARGIN_B + (float)Math.Round(p1.Y);
    }

    /// <summary>
    /// Strokes one cubic Bézier from points[0], through controls points[1] and points[2], to
    /// points[3]. It reads exactly those four entries.
    /// </summary>
    private static void DrawLineImage(ICanvas canvas, PathF bPath, Color color, Point[] points, bool isFill)
    {
        // When both ends lie less than one unit right of PROMARGIN_L, the stroke and fill are
        // painted transparent.
        bool isTransParent = points[ 3 ].X < PROMARGIN_L + 1 && points[ 0 ].X < PROMARGIN_L + 1;

        bPath.Reset();

        bPath.MoveTo(points[ 0 ]);
        bPath.CurveTo(points[ 1 ], points[ 2 ], points[ 3 ]);

        canvas.StrokeColor = isTransParent ? Colors.Transparent : color;
        canvas.StrokeSize = LINE_WIDTH;
        canvas.DrawPath(bPath);

        // The fill reuses the stroked path: it extends from points[3] to y = PROMARGIN_B, runs
        // across to the start x and back to points[0], closing the region between the curve and
        // that line.
        if (isFill)
        {
            // MOVED STRAIGHTLINE FROM THE NEXT POINT 4(xA5, yA5) SO DRAW THE LINE SEPERATELY
            bPath.LineTo(points[ 3 ].X, PROMARGIN_B);
            bPath.LineTo(points[ 0 ].X, PROMARGIN_B);
            bPath.LineTo(points[ 0 ].X, points[ 0 ].Y);


            // WithAlpha returns a new color at 20% alpha, and only this local variable is changed.
            color = color.WithAlpha(0.2f);
            canvas.FillColor = isTransParent ? Colors.Transparent: color;
            canvas.FillPath(bPath);
        }
    }
    /// <summary>
    /// Fills the polygon max[0], max[1], max[2], min[2], min[1], min[0] at half opacity with no
    /// stroke. Only indexes 0 to 2 of each array are read.
    /// </summary>
    private static void DrawRangeImage(ICanvas canvas, PathF bPath, Color color, Point[] pointMax, Point[] pointMin)
    {
        bPath.Reset();

        bPath.MoveTo(pointMax[ 0 ]);
        bPath.LineTo(pointMax[ 1 ]);
        bPath.LineTo(pointMax[ 2 ]);
        bPath.LineTo(pointMin[ 2 ]);
        bPath.LineTo(pointMin[ 1 ]);
        bPath.LineTo(pointMin[ 0 ]);
        bPath.LineTo(pointMax[ 0 ]);

        color = color.WithAlpha(0.5f);

        canvas.StrokeColor = Colors.Transparent;
        canvas.FillColor = color;
        canvas.FillPath(bPath);
    }

    /// <summary>
    /// Paints the four area segments filled in red, yellow, green and blue, then the composite
    /// curve in platinum without a fill. The shadow is cleared first so none of them gets one.
    /// </summary>
    private void DrawLine(ICanvas canvas)
    {
        canvas.StrokeSize = 1;

        canvas.SetShadow(new Size(0, 0), 0, Colors.Transparent);

        //-Create Straight line-//
        DrawLineImage(canvas, colorShadowPath, tcRed, _pGraphShadowPoints, true);
        DrawLineImage(canvas, colorDarkPath, tcYellow, _pGraphDarkPoints, true);
        DrawLineImage(canvas, colorLightPath, tcGreen, _pGraphLightPoints, true);
        DrawLineImage(canvas, colorHighlightPath, tcBlue, _pGraphHighlightPoints, true);
        DrawLineImage(canvas, colorCompPath, tcPlatinum, _pGraphCompPoints, false);
    }

    /// <summary>
    /// Repaints the composite curve in white on its own view, with a black shadow offset (1, 1) and
    /// blur 2.
    /// </summary>
    private void DrawWhiteLine(ICanvas canvas)
    {
        canvas.StrokeSize = 1;
        canvas.FillColor = Colors.White;

        canvas.SetShadow(new Size(1, 1), 2, Colors.Black);
        
        DrawLineImage(canvas, whiteLinePath, Colors.White, _pGraphCompPoints, false);
    }

    /// <summary>
    /// Drawable used when the capability check passes. It sets a white fill and then defers to the
    /// full overload with dashes on and no area selected.
    /// </summary>
    private void DrawRangeAndDashedLine(ICanvas canvas)
    {
        canvas.StrokeSize = 1;

        canvas.FillColor = Colors.White;

        DrawRangeAndDashedLine(canvas, true, AreaAdjustType.NO);
    }

    /// <summary>
    /// Draws the range bands. With isDrawDashed set, it walks the first four range buttons;
    /// otherwise it draws the five black bands once.
    /// </summary>
    private void DrawRangeAndDashedLine(ICanvas canvas, bool isDrawDashed, AreaAdjustType areaAdjustType)
    {
        canvas.StrokeSize = 1;

        canvas.SetShadow(new Size(0, 1), 10, Color.FromRgba(0xd0, 0xd0, 0xd0, 120));

        if (isDrawDashed)
        {
            for (int i = 0; i < 4; i++)
            {
                RangeButton rangeButtonP = _rangeButtons[ i ];
                // A button is skipped when it is enabled and its index equals the integer value of
                // areaAdjustType.
                if ((int)areaAdjustType == i && rangeButtonP.Btn.IsEnabled)
                {
                    continue;
                }
                // Buttons with a visible ellipse are enabled and repaint all five black bands.
                // With several such buttons, the half-transparent fills are painted several times
                // over.
                if (rangeButtonP.EllipseVisible)
                {
                    rangeButtonP.Btn.IsEnabled = true;
                    DrawRangeImage(canvas, colorRangePath, Colors.Black, _pPathPointsRange1Max, _pPathPointsRange2Min);
                    DrawRangeImage(canvas, colorRangePath, Colors.Black, _pPathPointsRange2Max, _pPathPointsRange3Min);
                    DrawRangeImage(canvas, colorRangePath, Colors.Black, _pPathPointsRange3Max, _pPathPointsRange4Min);
                    DrawRangeImage(canvas, colorRangePath, Colors.Black, _pPathPointsRange4Max, _pPathPointsRange5Min);
                    DrawRangeImage(canvas, colorRangePath, Colors.Black, _pPathPointsRange5Max, new Point[]{ new(0,0), new(0,0), new(0,0)});
                }
                else
                {
                    rangeButtonP.Btn.IsEnabled = false;
                    // Buttons with a hidden ellipse are disabled. Row i of _pGraphDashedPoints
                    // (seven entries starting at i × 7) supplies the y values, and
                    // _pGraphBlackAndDashedPoints supplies the x values; for example, i = 2 reads
                    // entries 14 to 20.
                    for (int j = 0; j < 7; j++)
                    {
                        _pGraphCompPoints[j] = new Point(_pGraphBlackAndDashedPoints[j].X, _pGraphDashedPoints[i * 7 + j].Y);
                    }
                    // _pGraphCompPoints is also what DrawLine and DrawWhiteLine paint, so
                    // rebuilding it here changes those layers too. Control point i's y follows
                    // comp point 3.
                    _pBlackAndDashedPointsCtrl[i].Y = _pGraphCompPoints[3].Y;
                    // TagP 1 lightens the first two bands and TagP 5 the last two, each bounded by
                    // the rebuilt comp points. Any other tag draws nothing for this button.
                    switch (rangeButtonP.TagP)
                    {
                        case 1:
                            DrawRangeImage(canvas, colorRangePath, Color.FromRgba(0xe0, 0xe0, 0xe0, 255), _pBlackAndDashedPoints1st, _pGraphCompPoints);
                            DrawRangeImage(canvas, colorRangePath, Color.FromRgba(0xe0, 0xe0, 0xe0, 255), _pPathPointsRange2Max, _pPathPointsRange3Min);
                            DrawRangeImage(canvas, colorRangePath, Colors.Black, _pPathPointsRange3Max, _pPathPointsRange4Min);
                            DrawRangeImage(canvas, colorRangePath, Colors.Black, _pPathPointsRange4Max, _pPathPointsRange5Min);
                            DrawRangeImage(canvas, colorRangePath, Colors.Black, _pPathPointsRange5Max, new Point[] { new(0, 0) });
                            break;
                        case 5:
                            DrawRangeImage(canvas, colorRangePath, Colors.Black, _pPathPointsRange1Max, _pPathPointsRange2Min);
                            DrawRangeImage(canvas, colorRangePath, Colors.Black, _pPathPointsRange2Max, _pPathPointsRange3Min);
                            DrawRangeImage(canvas, colorRangePath, Colors.Black, _pPathPointsRange3Max, _pPathPointsRange4Min);
                            DrawRangeImage(canvas, colorRangePath, Color.FromRgba(0xe0, 0xe0, 0xe0, 255), _pPathPointsRange4Max, _pPathPointsRange5Min);
                            DrawRangeImage(canvas, colorRangePath, Color.FromRgba(0xe0, 0xe0, 0xe0, 255), _pBlackAndDashedPoints5th, _pGraphCompPoints);
                            break;
                    }
                }
            }
        }
        else
        {
            DrawRangeImage(canvas, colorRangePath, Colors.Black, _pPathPointsRange1Max, _pPathPointsRange2Min);
            DrawRangeImage(canvas, colorRangePath, Colors.Black, _pPathPointsRange2Max, _pPathPointsRange3Min);
            DrawRangeImage(canvas, colorRangePath, Colors.Black, _pPathPointsRange3Max, _pPathPointsRange4Min);
            DrawRangeImage(canvas, colorRangePath, Colors.Black, _pPathPointsRange4Max, _pPathPointsRange5Min);
            DrawRangeImage(canvas, colorRangePath, Colors.Black, _pPathPointsRange5Max, new Point[] { new(0, 0) });
        }
    }

    /// <summary>
    /// Removes the range drawable, then hides each button's halo and ellipse and disables the
    /// button. UpdateDisplay brings the layer back by assigning a new drawable.
    /// </summary>
    private void ClearRangeAndDashedLine()
    {
        viewImgRange.Drawable = null;
        viewImgRange.Invalidate();
        foreach(RangeButton rangeButton in _rangeButtons)
        {
            rangeButton.Halo.IsVisible = false;
            rangeButton.Ellipse.IsVisible = false;
            rangeButton.Btn.IsEnabled = false;
        }
    }

    /// <summary>
    /// Appends six cubic curves through points[0..6], with controls mirrored from points[7..15],
    /// and then closes toward the left edge; points needs at least 16 entries. bInit starts a fresh
    /// path at points[0]; otherwise the current path is joined with a straight line.
    /// </summary>
    private static void SetSmoothLine(PathF result, Point[] points, bool bReverse = false, bool bInit = true)
    {
        if (bInit)
        {
            result.Reset();
            result.MoveTo(points[ 0 ]);
        }
        else
        {
            result.LineTo(points[ 0 ]);
        }

        for (int i = 1; i < 7; i++)
        {
            // 2P − Q reflects Q through P, so entries 7 to 13 act as handles mirrored through
            // nodes 0 to 6. For example, node (10, 20) with entry (8, 20) gives the control point
            // (12, 20).
            result.CurveTo(new Point() { X = 2 * points[ i - 1 ].X - points[ i + 6 ].X, Y = 2 * points[ i - 1 ].Y - points[ i + 6 ].Y }, new Point() { X = 2 * points[ i ].X - points[ i + 7 ].X, Y = 2 * points[ i ].Y - points[ i + 7 ].Y }, points[ i ]);
        }

        // Without bReverse, the path runs straight to points[15] and points[14], then curves to
        // (PROMARGIN_L, −2), just above the top. With bReverse, it curves from points[6] to the
        // bottom-left corner using handles from entries 7, 8, 14 and 15.
        if (!bReverse)
        {
            result.LineTo(points[ 15 ]);
            result.LineTo(points[ 14 ]);
            result.CurveTo(new Point() { X = 2 * points[ 13 ].X - points[ 6 ].X, Y = 2 * points[ 13 ].Y - points[ 6 ].Y }, new Point() { X = 2 * points[ 14 ].X - points[ 7 ].X, Y = 2 * points[ 14 ].Y - points[ 7 ].Y }, new Point() { X = PROMARGIN_L, Y = -2 });
            result.LineTo(new Point() { X = PROMARGIN_L, Y = -2 });
        }
        else
        {
            result.CurveTo(new Point() { X = 2 * points[ 7 ].X - points[ 14 ].X, Y = 2 * points[ 7 ].Y - points[ 14 ].Y }, new Point() { X = 2 * points[ 8 ].X - points[ 15 ].X, Y = 2 * points[ 8 ].Y - points[ 15 ].Y }, new Point() { X = PROMARGIN_L, Y = GRAPH_H + PROMARGIN_B });
        }
    }
    #endregion

    #region DELEGATE METHODS

    /// <summary>
    /// Clears the movable area.
    /// </summary>
    public void ClearMovableArea()
    {
        // Clears both movement limits of every curve point.
        foreach (CtmToneCurvePoint point in ctmToneCurvePoints)
        {
            point.PointMin = null;
            point.PointMax = null;
        }
    }

    /// <summary>
    /// Picks the drag target: the first point button whose bounds, widened by one unit on each
    /// side, contain the touch. For example, TranslationX 100 and WidthRequest 20 accept x from 99
    /// to 121. Array indexes are compared with CtmToneDragIndexes values, so the enum order must
    /// match ctmToneCurvePoints.
    /// </summary>
    protected void HandleMouseDown(object sender, float x, float y)
    {
        for (int i=0; i< ctmToneCurvePoints.Length; i++)
        {
            // The point already being dragged is skipped, so touching it again does not rerun its
            // checks.
            if(i == (int)ctmToneDragIndexState)
            {
                continue;
            }
            View p = ctmToneCurvePoints[ i ].PointBtn;
            if((x <= p.WidthRequest + p.TranslationX + 1
                && x >= p.TranslationX - 1 
                && y <= p.HeightRequest + p.TranslationY + 1 
                && y >= p.TranslationY - 1))
            {
                switch (i)
                {
                    case (int)CtmToneDragIndexes.Point1:
                    case (int)CtmToneDragIndexes.Point5:
                    case (int)CtmToneDragIndexes.Point6:
                        ctmToneDragIndexState = (CtmToneDragIndexes)i;
                        break;
                    // A hit on points 2 to 4 never selects them. It clears the target when any
                    // area is disabled or display points are on, and otherwise keeps the earlier
                    // state.
                    case (int)CtmToneDragIndexes.Point2:
                    case (int)CtmToneDragIndexes.Point3:
                    case (int)CtmToneDragIndexes.Point4:
                        if (!tone_curve_operation.EnabledShadow ||
                            !tone_curve_operation.EnabledDark ||
                            !tone_curve_operation.EnabledLight ||
                            !tone_curve_operation.EnabledHighlight || tone_curve_operation.IsEnabledDisplayPoint)
                            ctmToneDragIndexState = CtmToneDragIndexes.NONE;
                        break;
                    default:
                        ctmToneDragIndexState = CtmToneDragIndexes.NONE;
                        break;
                }
                // The first hit ends the search, even when it selected nothing.
                break;
            }
        }
    }

    protected void HandleMouseUp(object sender)
    {
        // Ends any drag, so drag events are ignored until another touch-down selects a point.
        ctmToneDragIndexState = CtmToneDragIndexes.NONE;
    }

    protected void HandleMouseDragged(object sender, float yDeltaFromMDown)
    {
        if (ctmToneDragIndexState == CtmToneDragIndexes.NONE) return;
        // The amount is negated and then truncated toward zero, so 12.7 becomes −12.
        tone_curve_operation.SetPoint((int)ctmToneDragIndexState, (int)-yDeltaFromMDown);

        UpdateDisplay();

        // Unlike the logic object's event, this commit always reports AreaAdjustType.NO.
        if (((View)sender).ClassId == "Range")
        {
            HandleRangeValueChangeCommit?.Invoke(tone_curve_operation?.ShadowPoint ?? 0, tone_curve_operation?.HilitePoint ?? 0, AreaAdjustType.NO);
        }
    }

    protected void HandleMouseMoved(object sender, float x, float y)
    {
        // The hover state is reset first, so moving off every button leaves NONE. Unlike
        // HandleMouseDown, no index is skipped.
        ctmToneMoveIndexState = CtmToneMoveIndexes.NONE;
        for (int i = 0; i < ctmToneCurvePoints.Length; i++)
        {
            View p = ctmToneCurvePoints[ i ].PointBtn;
            if (x <= p.WidthRequest + p.TranslationX + 1
                && x >= p.TranslationX - 1
                && y <= p.HeightRequest + p.TranslationY + 1
                && y >= p.TranslationY - 1)
            {
                switch (i)
                {
                    case (int)CtmToneMoveIndexes.Point1:
                    case (int)CtmToneMoveIndexes.Point5:
                    case (int)CtmToneMoveIndexes.Point6:
                        ctmToneMoveIndexState = (CtmToneMoveIndexes)i;
                        break;
                    // Because the state was reset above, hovering over points 2 to 4 always leaves
                    // NONE.
                    case (int)CtmToneMoveIndexes.Point2:
                    case (int)CtmToneMoveIndexes.Point3:
                    case (int)CtmToneMoveIndexes.Point4:
                        if (!tone_curve_operation.EnabledShadow ||
                            !tone_curve_operation.EnabledDark ||
                            !tone_curve_operation.EnabledLight ||
                            !tone_curve_operation.EnabledHighlight || tone_curve_operation.IsEnabledDisplayPoint)
                            ctmToneMoveIndexState = CtmToneMoveIndexes.NONE;
                        break;
                    default:
                        ctmToneMoveIndexState = CtmToneMoveIndexes.NONE;
                        break;
                }
                break;
            }
        }
    }

    protected void HandleMouseExited(object sender)
    {
        ctmToneMoveIndexState = CtmToneMoveIndexes.NONE;
    }

    /// <summary>
    /// Updates the display.
    /// </summary>
    public void UpdateDisplay()
    {
        // _isLiveViewEnabled is false only while the layers are being reassigned and invalidated.
        _isLiveViewEnabled = false;

        // Capability mode needs live-view mode 2 and all four areas enabled. A null capability
        // object counts as not capable.
        bool isCapa = _capabilityData?._liveview == 2 && tone_curve_operation.EnabledHighlight && tone_curve_operation.EnabledLight && tone_curve_operation.EnabledDark && tone_curve_operation.EnabledShadow;

        // Without capability data, both shadow limits fall back to their type's default value.
        tone_curve_operation.ShadowLimitHigh = _capabilityData?.UpperLimit ?? default;
        tone_curve_operation.ShadowLimitLow = _capabilityData?.DetailLimit ?? default;

        // Both branches draw through the three-argument overload with dashes on and no area
        // selected; the capability branch also sets a white fill first.
        if (isCapa)
        {
            viewImgRange.Drawable = new GraphicDrawable(DrawRangeAndDashedLine);
        }
        else
        {
            viewImgRange.Drawable = new GraphicDrawable(canvas => DrawRangeAndDashedLine(canvas, true, AreaAdjustType.NO));
        }
        // Only the range and line layers are invalidated here; the histogram and white-line views
        // are not.
        viewImgRange.Invalidate();
        viewImgLine.Invalidate();

        _isLiveViewEnabled = true;
    }

    /// <summary>
    /// Paints a dark backdrop, then one bar per column from 1 to GRAPH_W − 2. Each bar's value is
    /// the histogram bin at which the running count, scaled by GRAPH_W, first passes a target that
    /// depends on the column.
    /// </summary>
    private void DrawHistogram(ICanvas canvas)
    {
        canvas.StrokeSize = 1;
        canvas.FillColor = Colors.White;

        // Set Gray Outside
        canvas.FillColor = new Color(0.15f, 0.15f, 0.15f);

        // histY = 0.35 × GRAPH_H, so the backdrop covers the lower 65% of GRAPH_H without adding
        // PROMARGIN_B.
        uint histY = (uint)(GRAPH_H - (GRAPH_H * 0.65));
        float histH = GRAPH_H * 0.65f;
        canvas.FillRectangle(PROMARGIN_L, histY, GRAPH_W, histH);

        // draw
        canvas.StrokeSize = 1;
        canvas.StrokeColor = Color.FromRgb(46, 46, 46);

        // Draw Histogram Bar from Darkest to Lightest
        int colDark = 1;
        int colLight = (int)GRAPH_W - 1;
        int i;

        for (i = colDark; i < colLight; i++)
        {
            // Get PixelValue for each histogram column
            UInt32 nonWhiteSum = 0;
            // Sums slot 0, which holds the moving average from SetHistogramData. The sum is the
            // same for every column.
            for (int k = 0; k < 256; k++)
            {
                nonWhiteSum += (UInt32)dataHistogram[ 0 ][ k ];
            }
            UInt32 totalHistValue = 0x7C000 * (UInt32)GRAPH_W * nonWhiteSum / 48000;

            // The target grows linearly with the column index, so later columns reach higher bins.
            // If the running count never passes the target, the column uses 255.
            UInt32 target = (UInt32)((float)i * 256 * totalHistValue);
            UInt32 pos = 0;
            for (int k = 0; k < 256; k++)
            {
                pos += (UInt32)dataHistogram[ 0 ][ k ] * (UInt32)GRAPH_W;
                if (pos > target)
                {
                    DrawHistogramBar(i, (byte)k);
                    break;
                }
            }
            if (pos <= target)
            {
                DrawHistogramBar(i, 255);
            }
        }
    }

    /// <summary>
    /// Scales the value in 64-bit arithmetic and clamps it below half the graph height; for
    /// example, with GRAPH_H = 100 the bar is at most 49 high. The bar ends at y = PROMARGIN_B +
    /// GRAPH_H and is drawn on DrawingCanvas, not on the canvas passed to DrawHistogram.
    /// </summary>
    private void DrawHistogramBar(int col, byte value)
    {
        UInt32 histBar = (UInt32)(0x7C000000UL * (ulong)value / 48000);

        if (histBar >= GRAPH_H / 2)
        {
            histBar = (uint)(GRAPH_H / 2) - 1;
        }

        uint mgnBtm = (uint)(GRAPH_H - histBar);

        DrawingCanvas.DrawLine(PROMARGIN_L + col, PROMARGIN_B + mgnBtm, PROMARGIN_L + col, PROMARGIN_B + mgnBtm + histBar);
    }

    /// <summary>
    /// Turning this on makes hits on points 2 to 4 clear both the drag and hover targets, and the
    /// graph is redrawn at once.
    /// </summary>
    public void ToneEbnable(bool enabled)
    {
        tone_curve_operation.IsEnabledDisplayPoint = enabled;
        UpdateDisplay();
    }

    /// <summary>
    /// Writes the frame into ring slot dataHistogramIndex, advances the index modulo 8, then
    /// replaces slot 0 with the per-bin integer mean of all eight slots. It reads the first 256
    /// bytes of histogramData. For example, a bin holding 16 in seven slots and 24 in one averages
    /// to 136 / 8 = 17.
    /// </summary>
    private void SetHistogramData(byte[] histogramData)
    {
        for (int i = 0; i < 256; i++)
        {
            dataHistogram[ dataHistogramIndex ][ i ] = histogramData[ i ];
        }

        dataHistogramIndex = (dataHistogramIndex + 1) % 8;
        // a moving average
        Dictionary<int, int> sum = new();
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 256; j++)
            {
                if (!sum.ContainsKey(j))
                {
                    sum[j] = 0;
                }
                sum[ j ] += dataHistogram[ i ][ j ];
            }
        }

        for (int j = 0; j < 256; j++)
        {
            // Slot 0 is also a ring member, so its raw frame is replaced by the average, and later
            // averages include this result.
            dataHistogram[ 0 ][ j ] = (byte)(sum[ j ] / 8);
        }
    }

    /// <summary>
    /// Fills all eight slots with one value and leaves the ring index as it is.
    /// </summary>
    private void InitHistogramData(byte initData)
    {
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 256; j++)
            {
                dataHistogram[ i ][ j ] = initData;
            }
        }
    }

    #endregion
    private partial class GraphicDrawable : IDrawable
    {
        /// <summary>
        /// Adapts a DrawHandler to IDrawable so a plain draw method can back a GraphicsView. The
        /// dirty rectangle is ignored, and the handler receives the whole canvas.
        /// </summary>
        internal event DrawHandler HandleDraw;
        public GraphicDrawable(DrawHandler handle) => HandleDraw = handle;
        public void Draw(ICanvas canvas, RectF dirtyRect)
        {
            HandleDraw?.Invoke(canvas);
        }
    }
}
