/*
 * Lays out two child views inside an AbsoluteLayout, either side by side or stacked, with a gap of
 * splitterThin points between them at a divider position. SetPositionOfDivider applies a given
 * position to both panes and stores it in fPos. AdjustSubviews reapplies the stored fPos whenever
 * this view's size changes, and it also sizes the first child inside each pane's own
 * AbsoluteLayout. When either pane is hidden, both panes fill the whole area instead. Subviews
 * needs at least two entries before either method runs, and a null Subviews makes both methods
 * return without doing anything.
 */
using System;
using System.Collections.Generic;
using CoreGraphics;
using CoreImage;
using LanveNor.Ui.Common;
using UIKit;
using Microsoft.Maui.Controls;
using System.Runtime.InteropServices;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Control
{

	/*空間を割ったものを表示する*/
	public class CtmSplitterDispThumb : ContentView
	{
		private CGSize imageSize;
		/// <summary>
		/// Index 0 is the first pane (left or top) and index 1 the second. Both methods index these
		/// directly, so a list with fewer than two entries throws.
		/// </summary>
		public List<View> Subviews;
		/// <summary>
		/// True places the panes left and right and divides the width; false stacks them top and
		/// bottom and divides the height.
		/// </summary>
		public bool IsVertical;
        /// <summary>
        /// The parent layout whose bounds are set for each pane. When it is null, those calls are
        /// skipped and only frames and inner layouts are touched.
        /// </summary>
        public AbsoluteLayout absLayout;
        /// <summary>
        /// Gap between the panes: the second pane starts at pos + splitterThin and loses that much
        /// extent.
        /// </summary>
        public NFloat splitterThin = 10;
        public E_DISP_THUMB_STATUS eDispThumbStatus { set; get;}
        public NFloat m_fMaxMinPoint { set; get; }
        /// <summary>
        /// The last divider position given to SetPositionOfDivider. It stays 0 until that method
        /// runs, which gives the first pane zero extent in AdjustSubviews.
        /// </summary>
        private NFloat fPos;

        /// <summary>
        /// Raised on each size change before the panes are laid out again, passing the original
        /// sender and arguments.
        /// </summary>
        internal event EventHandler SplitterSizeChanged;

        public CtmSplitterDispThumb()
        {
            SizeChanged += OnSizeChanged;
        }

        private void OnSizeChanged(object sender, EventArgs evt)
        {
            SplitterSizeChanged?.Invoke(sender, evt);
            AdjustSubviews();
        }

		/// <summary>
		/// Example: vertical, Width 300, pos 100, splitterThin 10 gives the first pane
		/// (0,0,100,Height) and the second pane (110,0,190,Height).
		/// </summary>
		public void SetPositionOfDivider(NFloat pos, int index)
		{
			if (Subviews == null) 
			{
				return;
			}

            if (IsVertical)
            {
                // The first pane's MAUI Frame is set, but the second pane's native UIView frame is
                // set through its handler. This requires Subviews[1] to be a ContentView that
                // already has a handler.
                Subviews[0].Frame = new Rect(0, 0, pos, this.Height);
                absLayout?.SetLayoutBounds(Subviews[0], new Rect(0, 0, pos, this.Height));

                (((ContentView)Subviews[1]).Handler.PlatformView as UIView).Frame = new Rect(pos + splitterThin, 0, this.Width - pos - splitterThin, this.Height);
                absLayout?.SetLayoutBounds(Subviews[1], new Rect(pos + splitterThin, 0, this.Width - pos - splitterThin, this.Height));
            }
            else
            {
                // Example: Height 400, pos 150, splitterThin 10 gives the first pane height 150,
                // and the second pane starts at y 160 with height 240.
                Subviews[0].Frame = new Rect(0, 0, this.Width, pos);
                absLayout?.SetLayoutBounds(Subviews[0], new Rect(0, 0, this.Width, pos));

                (((ContentView)Subviews[1]).Handler.PlatformView as UIView).Frame = new Rect(0, pos + splitterThin, this.Width, this.Height - pos - splitterThin);
                absLayout?.SetLayoutBounds(Subviews[1], new Rect(0, pos + splitterThin, this.Width, this.Height - pos - splitterThin));
            }
            // Stored only after layout, so a later resize through AdjustSubviews keeps the same
            // divider position.
            fPos = pos;
        }

        /// <summary>
        /// Recomputes the layout from fPos and the current size. Unlike SetPositionOfDivider, it
        /// sets only the panes' layout bounds, not their own frames. It then sizes each pane's
        /// inner first child in pane-local coordinates that start at 0,0.
        /// </summary>
        public void AdjustSubviews()
        {
            if (Subviews == null)
            {
                return;
            }

            // プレビューがオンなら層化したものを並べる
            if (Subviews[0].IsVisible && Subviews[1].IsVisible)
            {
                // With both panes visible, the split is at fPos. The second pane's inner child
                // gets the remaining width, Width - fPos - splitterThin, at origin 0,0 because its
                // bounds are relative to its pane.
                if (IsVertical)
                {
                    absLayout?.SetLayoutBounds(Subviews[0], new Rect(0, 0, fPos, this.Height));
                    // Inner sizing applies only when the pane is a ContentView whose Content is an
                    // AbsoluteLayout with at least one child. Other panes are left to their own
                    // layout.
                    if (Subviews[0] is ContentView c)
                    {
                        if (c.Content is AbsoluteLayout a)
                        {
                            if (a.Count > 0)
                            {
                                var t = a[0];
                                if (t != null)
                                {
                                    t.Frame = new Rect(0, 0, fPos, this.Height);
                                    a.SetLayoutBounds(t, new Rect(0, 0, fPos, this.Height));
                                }
                            }


                        }
                    }

                    absLayout?.SetLayoutBounds(Subviews[1], new Rect(fPos + splitterThin, 0, this.Width - fPos - splitterThin, this.Height));
                    if (Subviews[1] is ContentView c1)
                    {
                        if (c1.Content is AbsoluteLayout a1)
                        {
                            if (a1.Count > 0)
                            {
                                var t1 = a1[0];
                                if (t1 != null)
                                {
                                    t1.Frame = new Rect(0, 0, this.Width - fPos - splitterThin, this.Height);
                                    a1.SetLayoutBounds(t1, new Rect(0, 0, this.Width - fPos - splitterThin, this.Height));
                                }
                            }


                        }
                    }
                }
                else
                {
                    // Same steps as the vertical branch, with the height divided instead of the
                    // width.
                    absLayout?.SetLayoutBounds(Subviews[0], new Rect(0, 0, this.Width, fPos));
                    if (Subviews[0] is ContentView c)
                    {
                        if (c.Content is AbsoluteLayout a)
                        {
                            if (a.Count > 0)
                            {
                                var t = a[0];
                                if (t != null)
                                {
                                    t.Frame = new Rect(0, 0, this.Width, fPos);
                                    a.SetLayoutBounds(t, new Rect(0, 0, this.Width, fPos));
                                }
                            }


                        }
                    }

                    absLayout?.SetLayoutBounds(Subviews[1], new Rect(0, fPos + splitterThin, this.Width, this.Height - fPos - splitterThin));
                    if (Subviews[1] is ContentView c1)
                    {
                        if (c1.Content is AbsoluteLayout a1)
                        {
                            if (a1.Count > 0)
                            {
                                var t1 = a1[0];
                                if (t1 != null)
                                {
                                    t1.Frame = new Rect(0, 0, this.Width, this.Height - fPos - splitterThin);
                                    a1.SetLayoutBounds(t1, new Rect(0, 0, this.Width, this.Height - fPos - splitterThin));
                                }
                            }


                        }
                    }
                }
            }
            // プレビューがオフならサムネイルだけ
            else
            {
                // With a hidden pane, both panes get the full bounds and overlap, so the visible
                // one fills the control whatever fPos is.
                absLayout?.SetLayoutBounds(Subviews[0], new Rect(0, 0, this.Width, this.Height));
                if (Subviews[0] is ContentView c)
                {
                    if (c.Content is AbsoluteLayout a)
                    {
                        if (a.Count > 0)
                        {
                            var t = a[0];
                            if (t != null)
                            {
                                t.Frame = new Rect(0, 0, this.Width, this.Height);
                                a.SetLayoutBounds(t, new Rect(0, 0, this.Width, this.Height));
                            }
                        }


                    }
                }
                absLayout?.SetLayoutBounds(Subviews[1], new Rect(0, 0, this.Width, this.Height));
                if (Subviews[1] is ContentView c1)
                {
                    if (c1.Content is AbsoluteLayout a1)
                    {
                        if (a1.Count > 0)
                        {
                            var t1 = a1[0];
                            if (t1 != null)
                            {
                                t1.Frame = new Rect(0, 0, this.Width, this.Height);
                                a1.SetLayoutBounds(t1, new Rect(0, 0, this.Width, this.Height));
                            }
                        }


                    }
                }
            }
        }
    }
}
