/*
 * Stacks child palette controls vertically inside an AbsoluteLayout and lets the user resize
 * neighbouring pairs by dragging splitter bars between them. Adding or removing a child, or a size
 * change, splits the whole height evenly again and repositions the bars. A drag resizes only the
 * two children next to the dragged bar. After either change, CalculateBarMinMax refreshes each
 * bar's PosMin and PosMax from the current child bounds. The bars are UIKit views added to the
 * layout's platform view once its handler exists, so they are not in the MAUI child list.
 */
using System;
using System.Collections.Generic;
using Foundation;
using UIKit;
using CoreGraphics;
using Microsoft.Maui.Controls;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;

namespace LanveNor.Ui.View
{
    public class CtmSplitView : ContentView
    {
        
        private const float kPalettesWidthContents = 250f;
        public const float kPalettesWidthBorder = 8f;
        /// <summary>
        /// 250 + 8 = 258 points.
        /// </summary>
        public const float kPalettesWidth = kPalettesWidthContents + kPalettesWidthBorder;

        /// <summary>
        /// Minimum height kept for the child on each side of a bar when the bar limits are
        /// computed.
        /// </summary>
        private const float kCtrlMinHeight = 37f;

        public IList<IView> Subviews => absLayout.Children;

        AbsoluteLayout absLayout = new AbsoluteLayout();
        /// <summary>
        /// There are two bars, one per gap between children. CalculateSubviews indexes a bar for
        /// every gap, so the view holds at most three children.
        /// </summary>
        private CtmSplitterBar[] splitterBar = new CtmSplitterBar[2] { new CtmSplitterBar(), new CtmSplitterBar() };

        public CtmSplitView()
        {
            this.Content = absLayout;
            this.BackgroundColor = Microsoft.Maui.Graphics.Color.FromRgba(44, 44, 44, 255);

            for (int i = 0; i < splitterBar.Length; i++)
            {
                // Bars are 2 points high, and CalculateSubviews adds that height to the running Y
                // when stacking.
                splitterBar[i].Frame = new CGRect(0, 0, kPalettesWidthContents, 2);
                splitterBar[i].MoveHorizontal = false;
                splitterBar[i].HandleMouseDragged += HandleSplitterMove;
                splitterBar[i].BackgroundColor = UIColor.Clear;
                splitterBar[i].Hidden = true;
            }

            this.absLayout.HandlerChanged += OnHandlerChanged;
            this.absLayout.SizeChanged += OnSizeChanged;
        }

        private void OnSizeChanged (object sender, EventArgs e)
        {
            // Height is negative before the first layout pass, so there is nothing to split yet.
            if (this.Height < 0) { return; }

            CalculateSubviews();

        }

        private void OnHandlerChanged(object sender, EventArgs e)
        {
            // The bars can be attached only once the layout has a UIView; until then they are not
            // shown.
            if (this.absLayout.Handler?.PlatformView is UIView platformView)
            {
                for (int i = 0; i < splitterBar.Length; i++)
                {
                    platformView.Add(splitterBar[i]);
                }
            }
        }

        private void HandleSplitterMove(object sender, double pos)
        {
            var bar = sender as CtmSplitterBar;
            if (bar != null)
            {
                var index = -1;
                double posMin = 0;
                // posMin ends as the Pos of the bar directly above the dragged one, or 0 for the
                // first bar, because each earlier bar's Pos is recorded before the loop breaks.
                for (int i = 0; i < splitterBar.Length; i++)
                {
                    if (splitterBar[i] == bar)
                    {
                        index = i;
                        break;
                    }
                    posMin = splitterBar[i].Pos;
                }
                Microsoft.Maui.Graphics.Rect rc = absLayout.GetLayoutBounds(Subviews[index]);
                // The upper child's height is measured from posMin. The lower child keeps its
                // bottom edge while its top moves to pos. For example, dragging bar 0 to 250 with
                // the lower child's bottom at 402 gives heights 250 and 152.
                rc.Height = pos - posMin;
                var f = bar.Frame;
                f.Y = (nfloat)pos;

                Microsoft.Maui.Graphics.Rect rc2 = absLayout.GetLayoutBounds(Subviews[index + 1]);
                var top = rc2.Bottom;
                rc2.Y = (double)f.Y;
                rc2.Height = top - rc2.Y;
                (Subviews[index] as CtmPaletteCtrl).HeightRequest = rc.Height;
                absLayout.SetLayoutBounds(Subviews[index], rc);
                (Subviews[index + 1] as CtmPaletteCtrl).HeightRequest = rc2.Height;
                absLayout.SetLayoutBounds(Subviews[index + 1], rc2);
                bar.Frame = f;
                bar.Pos = (float)pos;

                CalculateBarMinMax();
            }
        }

        public void Insert(int index, IView child)
        {
            this.absLayout.Insert(index, child);
            CalculateSubviews();
        }

        public void Remove(IView child)
        {
            this.absLayout.Remove(child);
            CalculateSubviews();
        }


        /// <summary>
        /// Every child must be a CtmPaletteCtrl, because the cast result is used without a null
        /// check. Example with height 600 and three children: the share is 200. Child 0 spans 0–200
        /// and bar 0 sits at 200. Child 1 spans 202–402 and bar 1 sits at 402. The last child
        /// starts at 404 and gets 196.
        /// </summary>
        private void CalculateSubviews()
        {
            if (this.Height < 0) { return; }

            for (int i = 0; i < splitterBar.Length; i++)
            {
                splitterBar[i].Hidden = true;
            }

            var count = Subviews.Count;
            var width = this.Height / count;
            var rc = new Microsoft.Maui.Graphics.Rect(0, 0, this.Width, Math.Floor(width));
            for (int i = 0; i < count; i++)
            {
                if (i == count - 1)
                {
                    // The last child takes whatever height remains, so the rounding and bar
                    // heights never push it past the bottom.
                    rc.Height = this.Height - rc.Y;
                }
                var rc2 = absLayout.GetLayoutBounds(Subviews[i]);

                var pal = Subviews[i] as CtmPaletteCtrl;
                pal.Index = i;
                pal.HeightRequest = rc.Height;
                absLayout.SetLayoutBounds(Subviews[i], rc);
                rc.Y += width;

                if (i < count - 1)
                {
                    var f = splitterBar[i].Frame;
                    f.Y = (nfloat)rc.Y;
                    splitterBar[i].Hidden = false;
                    splitterBar[i].Frame = f;
                    splitterBar[i].Pos = (float)f.Y;
                    rc.Y += f.Height;
                }
            }
            CalculateBarMinMax();
        }

        private void CalculateBarMinMax()
        {
            var count = Subviews.Count - 1;
            for (int i = 0; i < count; i++)
            {
                Microsoft.Maui.Graphics.Rect ctl1 = absLayout.GetLayoutBounds(Subviews[i]);
                Microsoft.Maui.Graphics.Rect ctl2 = absLayout.GetLayoutBounds(Subviews[i + 1]);
                // Each bar may move between 37 points below the upper child's top and 37 points
                // above the lower child's bottom. For example, child 0 at Y 0 and child 1 ending
                // at 402 give a range of 37 to 365.
                splitterBar[i].PosMin = (float)(ctl1.Y + kCtrlMinHeight);
                splitterBar[i].PosMax = (float)(ctl2.Bottom - kCtrlMinHeight);
            }
        }
    }
}
