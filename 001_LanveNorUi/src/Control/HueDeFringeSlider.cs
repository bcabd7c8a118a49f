/*
 * Shows a one-third-wide window cropped from a background image and stretched over the whole view,
 * and lets the user slide that window across the image by touch. The window's left edge moves
 * between one sixth and one half of the image width, and IntValue maps that offset linearly onto 0
 * to 100 in both directions. Dragging moves the window against the finger, while a tap with no
 * drag shifts it by the tap's distance from the view's centre. ValueChanged is raised at the end
 * of every touch. BackgroundImage must be set before drawing or before setting IntValue, because
 * it supplies both the image and the offset range.
 */
using CoreGraphics;
using Microsoft.Maui.Graphics.Platform;
using UIKit;

namespace LanveNor.Ui.Control
{
    public class HueDeFringeSlider : GraphicsView, IDrawable
    {
        double m_displayWidth;
        double m_displayOffset;

        double m_displayOffsetMin;
        double m_displayOffsetMax;

        Point m_ptOld;
        bool m_dragging;

        UIImage _BackgroundImage = null;
        int _IntValue = 0;

        internal event EventHandler ValueChanged;

        /// <summary>
        /// The class constructor.
        /// </summary>
        public HueDeFringeSlider()
        {
            Initialize();
        }

        /// <summary>
        /// Instance initializer.
        /// </summary>
        void Initialize()
        {
            m_displayWidth = 0;
            m_displayOffset = 0;

            // The control is its own drawable, so each Invalidate call ends in Draw.
            Drawable = this;

            StartInteraction += MouseDown;
            DragInteraction += MouseDragged;
            EndInteraction += MouseUp;
        }

        /// <summary>
        /// The class deconstructor.
        /// </summary>
        ~HueDeFringeSlider()
        {
            if(_BackgroundImage != null)
            {
                _BackgroundImage.Dispose();
                _BackgroundImage = null;
            }
        }

        public string BackgroundImage
        {
            set
            {
                AppDelegate mydel = UIApplication.SharedApplication.Delegate as AppDelegate;

                _BackgroundImage = mydel.GetResourceImage(value);

                var size = _BackgroundImage.Size;
                // An image 600 wide gives a starting offset of 200, a window 200 wide and a range
                // of 100 to 300, so the window starts halfway along its range.
                m_displayOffset = (double)size.Width / 2 - (double)size.Width / 6;
                m_displayWidth = (double)size.Width / 3;

                m_displayOffsetMin = (int)size.Width / 6;
                m_displayOffsetMax = (int)size.Width / 2;

                return;
            }
        }

        public int IntValue
        {
            get
            {
                return _IntValue;
            }
            set
            {
                _IntValue = value;
                // One tick is a hundredth of the range; with the range 100 to 300, IntValue 50
                // gives an offset of 100 + 50 * 2 = 200.
                var tick = (m_displayOffsetMax - m_displayOffsetMin) / 100;
                double next = m_displayOffsetMin + value * tick;
                m_displayOffset = next;
                Invalidate();
            }
        }

        void SetDisplayOffset(double value)
        {
            m_displayOffset = value;

            double delta = m_displayOffsetMax - m_displayOffsetMin;
            double offset = m_displayOffset - m_displayOffsetMin;
            // The offset becomes a percentage of the range and is truncated, so an offset of 250
            // in the range 100 to 300 gives 75.
            double value2 = offset / delta * 100;
            _IntValue = (int)value2;
        }

        public bool IsFlipped
        {
            get { return true; }
        }

        /// <summary>
        /// Draws the canvas.
        /// </summary>
        public void Draw(ICanvas canvas, RectF dirtyRect)
        {
            // Crops the full image height at the current offset, in image units, before stretching
            // the crop to the dirty rectangle.
            var img = _BackgroundImage.CGImage?.WithImageInRect(new CGRect(m_displayOffset, 0, m_displayWidth, (double)_BackgroundImage.Size.Height));

            PlatformImage newImage = new PlatformImage(new UIImage(img));
            IImage resizedimg = newImage.Resize((float)dirtyRect.Width, (float)dirtyRect.Height, ResizeMode.Stretch, false);

            canvas.DrawImage(resizedimg, (float)dirtyRect.X, (float)dirtyRect.Y, (float)dirtyRect.Width, (float)dirtyRect.Height);

            // The crop and its wrappers are made again on each draw and released straight after
            // drawing.
            resizedimg.Dispose();
            newImage.Dispose();
            img.Dispose();
        }

        public void MouseDown(object sender, TouchEventArgs theEvent)
        {
            m_ptOld = theEvent.Touches.First();
        }

        public void MouseDragged(object sender, TouchEventArgs theEvent)
        {
            var loc = theEvent.Touches.First();

            updateDisplayOffset(loc.X - m_ptOld.X);

            m_ptOld = loc;
            m_dragging = true;
        }

        public void MouseUp(object sender, TouchEventArgs theEvent)
        {
            var point = theEvent.Touches.First();

            // MouseDragged sets m_dragging and the end of each touch clears it, so this tap path
            // runs only for a touch that never moved.
            if (!m_dragging)
            {
                double xd = point.X - Frame.Width / 2;
                if (m_displayOffset + xd < m_displayOffsetMin)
                {
                    xd = m_displayOffsetMin - m_displayOffset;
                }
                else if (m_displayOffset + xd > m_displayOffsetMax)
                {
                    xd = m_displayOffsetMax - m_displayOffset;
                }
                if (xd != 0)
                {
                    SetDisplayOffset(m_displayOffset + xd);
                    Invalidate();
                }
            }
            else // dragging
            {
                updateDisplayOffset(point.X - m_ptOld.X);
            }
            if (ValueChanged != null)
            {
                ValueChanged(this, null);
            }
            m_dragging = false;
        }

        void updateDisplayOffset(double diff)
        {
            // The offset moves by minus diff and diff is reduced so it stops at a bound; an offset
            // of 110 with diff 30 and minimum 100 gives diff 10 and an offset of 100.
            if (m_displayOffset - diff < m_displayOffsetMin)
            {
                diff = m_displayOffset - m_displayOffsetMin;
            }
            else if (m_displayOffset - diff > m_displayOffsetMax)
            {
                diff = m_displayOffset - m_displayOffsetMax;
            }
            if (diff != 0)
            {
                SetDisplayOffset(m_displayOffset - diff);
                Invalidate();
            }
        }
    }
}
