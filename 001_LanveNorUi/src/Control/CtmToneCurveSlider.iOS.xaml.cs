/*
 * Draws the four-color bar under the tone-curve sliders and moves the two inner handles, reading
 * each handle's index from its view's AnchorY. Key steps and drags on handles 1 and 3 recompute an
 * edge through SetSliderValuesByChangeWidth, store the value in tone_curve_sliders_operation and
 * redraw. Drags raise only the changing event, while key steps and mouse-up raise both changing
 * and commit. The bar is painted by Draw once AwakeFromNib makes this object viewColorBar's
 * drawable, and each Draw recomputes the handles' Left positions first.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.Shapes;
using System.Runtime.InteropServices;
using LanveNor.UiParts.ToneCurve.Logics;
using static LanveNor.UiParts.ToneCurve.Logics.CtmToneCurveSliderLogic;
using Colors = Microsoft.Maui.Graphics.Colors;
using CoreGraphics;

namespace LanveNor.Ui.Control;

[System.ComponentModel.DesignerCategory("")]
public partial class CtmToneCurveSlider : ContentView, IDrawable
{
    internal event SlidersEnteredHandler HandleSlidersEntered;
    internal event SlidersExitedHandler HandleSlidersExited;
    internal event SliderValuesChangingHandler HandleSliderValueChanging;
    internal event SliderValuesChangeCommitHandler HandleSliderValueChangeCommit;

    public event KeyEventHandler KeyPressed;

    public void SetSlidersLimit(ushort lowerLimmit, ushort upperLimmit)
    {
        // LimitTab is reached through the type rather than an instance, so these limits apply to
        // every slider.
        CtmToneCurveSliderLogic.LimitTab.SetLimit(lowerLimmit, upperLimmit);
    }

    public ushort Slider1stRangeMin
    {
        set
        {
            pPositions[ 0 ].SetLeftMin(value);
        }
    }

    public ushort Slider5thRangeMin
    {
        set
        {
            pPositions[ 4 ].SetLeftMin(value);
        }
    }

    public CtmToneCurveSlider()
    {
        InitializeComponent();
        Initialize();

        // Defaults
        this.BackgroundColor = Colors.Transparent;
    }

    private void Initialize()
    {
        this.HandlerChanged += OnHandlerChanged;
    }

    /// <summary>
    /// Acts only once a platform handler exists. It wires key presses, seeds position 0's minimum
    /// and the upper limit from the min and max tables, places position 4, and resets position 0's
    /// left before redrawing.
    /// </summary>
    public void OnHandlerChanged(object sender, EventArgs evt)
    {
        if (this.Handler != null)
        {
            this.KeyPressed += KeyDown;
            pPositions[ 0 ].MinLimit = pMins[ 0 ];
            upperLimit = pMaxs[ 4 ];
            SetLeftPosition(pPositions[ 4 ]);
            pPositions[ 0 ].Left = 0;
            UpdateDisplay();
        }
    }

    #region PUBLIC
    public void AwakeFromNib()
    {
        // Makes this object the color bar's drawable, so Draw below paints it.
        viewColorBar.Drawable = this;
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
    /// Recomputes the handles' Left positions and then paints the bar. The loop runs eight times,
    /// but only cases 0 to 5 assign anything, in order. When positions 0 and 2 compare equal, each
    /// pass only puts position 1 at allRangeWidth.
    /// </summary>
    private void SetSliderLeftsAndDrawColorBar(ICanvas canvas)
    {
        // unified
        for (int i = 0; i < 8; i++)
        {
            if (pPositions[ 0 ] == pPositions[ 2 ])
            {
                pPositions[ 1 ].Left = (uint)allRangeWidth;
            }
            else
            {
                switch (i)
                {
                    case 0:
                        pPositions[ 0 ].Left = 0;

                        break;
                    case 1:
                        // Position 1 sits 100 past the first segment, or 200 when position 0's
                        // OrderLast is 3. Position 3 repeats this after two segments, with 5 as
                        // the trigger. Position 5 sits 100 left of allRangeWidth, or 200 when
                        // position 4's OrderLast is 1.
                        switch (pPositions[ 0 ].OrderLast)
                        {
                            case 2:
                                pPositions[ 1 ].Left = SLIDER_COLORBAR_WIDTH + 100;
                                break;
                            case 3:
                                pPositions[ 1 ].Left = SLIDER_COLORBAR_WIDTH + 200;
                                break;
                            default:
                                pPositions[ 1 ].Left = SLIDER_COLORBAR_WIDTH + 100;
                                break;
                        }
                        break;
                    case 2:
                        pPositions[ 2 ].Left = SLIDER_COLORBAR_WIDTH * 2;
                        break;
                    case 3:
                        switch (pPositions[ 2 ].OrderLast)
                        {
                            case 4:
                                pPositions[ 3 ].Left = SLIDER_COLORBAR_WIDTH * 2 + 100;
                                break;
                            case 5:
                                pPositions[ 3 ].Left = SLIDER_COLORBAR_WIDTH * 2 + 200;
                                break;
                            default:
                                pPositions[ 3 ].Left = SLIDER_COLORBAR_WIDTH * 2 + 100;
                                break;
                        }
                        break;
                    case 4:
                        pPositions[ 4 ].Left = (uint)allRangeWidth;
                        break;
                    case 5:
                        switch (pPositions[ 4 ].OrderLast)
                        {
                            case 0:
                                pPositions[ 5 ].Left = (uint)(allRangeWidth - 100);
                                break;
                            case 1:
                                pPositions[ 5 ].Left = (uint)(allRangeWidth - 200);
                                break;
                            default:
                                pPositions[ 5 ].Left = (uint)(allRangeWidth - 100);
                                break;
                        }
                        break;
                    default:
                        break;
                }

            }
        }

        // Four segments of SLIDER_COLORBAR_WIDTH are laid end to end, except that the last uses
        // colorBarWidthAtEnd.
        DrawRectInColorBar(canvas, tcRed, 0, SLIDER_COLORBAR_WIDTH);
        DrawRectInColorBar(canvas, tcYellow, SLIDER_COLORBAR_WIDTH, SLIDER_COLORBAR_WIDTH);
        DrawRectInColorBar(canvas, tcGreen, SLIDER_COLORBAR_WIDTH * 2, SLIDER_COLORBAR_WIDTH);
        DrawRectInColorBar(canvas, tcBlue, SLIDER_COLORBAR_WIDTH * 3, colorBarWidthAtEnd);
    }

    /// <summary>
    /// Clears the full control height to white, then paints the color strip of bar height at the
    /// top.
    /// </summary>
    private void DrawRectInColorBar(ICanvas canvas, Color color, float x, float width)
    {
        canvas.FillColor = Colors.White;
        canvas.FillRectangle(x, 0, width, SLIDER_CONTROL_VIEW_HEIGHT);

        canvas.FillColor = color;
        canvas.FillRectangle(x, 0, width, SLIDER_COLORBAR_BAR_HEIGHT);
    }

    /// <summary>
    /// Steps handle 1 or 3 by one value; the step is dropped when the positions are unified or the
    /// handle is at its bound. Moving right is refused once TranslationX + 1 is at most
    /// getLeft(index − 1), and moving left once TranslationX − 1 is at least getLeft(index) −
    /// SLIDER_BUTTON_WIDTH.
    /// </summary>
    private void HandleKeyLeftRightForButton(object sender, bool isRight)
    {
        View _thisView = (View)sender;
        int index = (int)_thisView.AnchorY;

        if (pPositions[ 0 ] == pPositions[ 2 ] || (index != 1 && index != 3))
        {
            return;
        }

        if ((isRight && ((int)_thisView.TranslationX + 1 <= getLeft(index - 1))) ||
            (!isRight && ((int)_thisView.TranslationX - 1 >= getLeft(index) - SLIDER_BUTTON_WIDTH)))
        {
            return;
        }

        ushort newSv;

        if (isRight)
        {
            newSv = (ushort)(pPositions[ index ].Sv + 1);
            MoveSlider(index, newSv);
        }
        else
        {
            newSv = (ushort)(pPositions[ index ].Sv - 1);
            MoveSlider(index, newSv);
        }
        // Handle 1 feeds AdjustValue1 and handle 3 feeds AdjustValue2. Both events carry the Sv of
        // positions 1 and 3.
        switch (index)
        {
            case 1:
                tone_curve_sliders_operation.AdjustValue1 = pPositions[ 1 ].Sv;
                break;
            case 3:
                tone_curve_sliders_operation.AdjustValue2 = pPositions[ 3 ].Sv;
                break;
            default:
                throw new Exception("Invalid Button Index:: " + index);
        }

        UpdateDisplay();
        HandleSliderValueChanging?.Invoke(pPositions[ 1 ].Sv, pPositions[ 3 ].Sv);
        HandleSliderValueChangeCommit?.Invoke(pPositions[ 1 ].Sv, pPositions[ 3 ].Sv);
    }

    private void HandleMouseDraggedForButton(object sender, ushort sliderValueInMDown, NFloat xDeltaFromMDown)
    {
        View _thisView = (View)sender;
        int index = (int)_thisView.AnchorY;

        if (pPositions[ 0 ] == pPositions[ 2 ] || (index != 1 && index != 3))
        {
            return;
        }

        // Converts the pixel delta to values using PxRangeMax over the span from position 0's
        // MinLimit to position 2's Left. For example, start 50, delta 20, PxRangeMax 100 and a
        // span of 200 give 60, truncated by the cast.
        ushort newSv = (ushort)(sliderValueInMDown + (xDeltaFromMDown * pPositions[ index ].PxRangeMax / (pPositions[ 2 ].Left - pPositions[ 0 ].MinLimit)));

        // Extra check to mimic the mouseup issue with some sliders
        long newMousePosn = (long)xDeltaFromMDown + sliderButtonMoredownX;
        // The move is dropped when the pointer, measured from sliderButtonMoredownX, would leave
        // the range minMouseX to maxMouseX.
        if (newMousePosn < minMouseX || newMousePosn > maxMouseX)
        {
            return;
        }

        MoveSlider(index, newSv);
        switch (index)
        {
            case 1:
                tone_curve_sliders_operation.AdjustValue1 = pPositions[ 1 ].Sv;
                break;
            case 3:
                tone_curve_sliders_operation.AdjustValue2 = pPositions[ 3 ].Sv;
                break;
            default:
                throw new Exception("Invalid Button Index:: " + index);
        }

        UpdateDisplay();
        // While dragging, only the changing event is raised; the commit comes from
        // HandleMouseUpForButton.
        HandleSliderValueChanging?.Invoke(pPositions[ 1 ].Sv, pPositions[ 3 ].Sv);
    }

    /// <summary>
    /// Handle 1 moves the left edge and handle 3 the right edge. If the positions then compare
    /// equal, handle 1's left is reset to 0.
    /// </summary>
    private void MoveSlider(int index, ushort newSv)
    {
        SetSliderValuesByChangeWidth(index == 1, newSv);
        if (pPositions[ 0 ] == pPositions[ 2 ])
        {
            setLeft(1, 0);
        }
    }

    /// <summary>
    /// Both branches use position 2's LeftSvAbs / PxPerSv as an offset. With Sv 40, LeftSvAbs 30,
    /// PxPerSv 3 (offset 10) and newSv 15, the left branch gives 40 + 10 − 15 = 35 and the right
    /// branch 15 + 10 = 25. The new Sv times PxPerSv then becomes that edge's left distance.
    /// </summary>
    private void SetSliderValuesByChangeWidth(bool isLeft, ushort newSv)
    {
        if (isLeft)
        {
            pPositions[ 0 ].Sv = pPositions[ 2 ].Sv + pPositions[ 2 ].LeftSvAbs / pPositions[ 2 ].PxPerSv - newSv;
            SetSliderLeftDistance(0, pPositions[ 0 ].Sv * pPositions[ 0 ].PxPerSv);
        }
        else
        {
            pPositions[ 2 ].Sv = newSv + pPositions[ 2 ].LeftSvAbs / pPositions[ 2 ].PxPerSv;
            SetSliderLeftDistance(2, pPositions[ 2 ].Sv * pPositions[ 2 ].PxPerSv);
        }
    }

    private void HandleMouseDownForButton(object sender)
    {
    }

    private void HandleMouseUpForButton(object sender)
    {
        View _thisView = (View)sender;
        int index = (int)_thisView.AnchorY;

        if (pPositions[ 0 ] == pPositions[ 2 ] || (index != 1 && index != 3))
        {
            return;
        }

        // Sends the last values as both changing and commit, so a drag on handle 1 or 3 ends with
        // a commit when the positions are not unified.
        HandleSliderValueChanging?.Invoke(pPositions[ 1 ].Sv, pPositions[ 3 ].Sv);
        HandleSliderValueChangeCommit?.Invoke(pPositions[ 1 ].Sv, pPositions[ 3 ].Sv);
    }

    private void NotifySliderValueChanging(int index)
    {
        HandleSliderValueChanging?.Invoke(pPositions[ 1 ].Sv, pPositions[ 3 ].Sv);
    }

    private void HandleMouseEnteredForButton(object sender)
    {
        View _thisView = (View)sender;
        int index = (int)_thisView.AnchorY;

        // Only handles 1 and 3 turn the handler box white, but every handle raises
        // HandleSlidersEntered.
        switch (index)
        {
            case 1:
            case 3:
                HandlerBox.Fill = Colors.White;
                break;
            default:
                break;
        }

        // Handle animations
        HandleSlidersEntered?.Invoke();
    }

    private void HandleMouseExitedForButton(object sender)
    {
        HandlerBox.Fill = Colors.Transparent;

        // Handle animations
        HandleSlidersExited?.Invoke();
    }

    public void UpdateDisplay()
    {
        // Invalidating the color bar triggers Draw, which also recomputes the handles' Left
        // positions.
        viewColorBar.Invalidate();
    }
    #endregion

    #region IDrawable Members

    public void Draw(ICanvas canvas, RectF dirtyRect)
    {
        // Clears the frame to transparent before the bar is repainted.
        canvas.FillColor = Colors.Transparent;
        canvas.FillRectangle(0f, 0f, SLIDER_FRAME_WIDTH, SLIDER_FRAME_HEIGHT);

        SetSliderLeftsAndDrawColorBar(canvas);
    }

    #endregion

    private void KeyDown(object sender, KeyEventArgs evt, ref bool ret)
    {
    }
}
