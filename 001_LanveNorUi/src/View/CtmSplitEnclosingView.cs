/*
 * Gives an AbsoluteLayout a fixed dark background, and uses the rFrame setter to size its first
 * child as a side panel: 250 wide when the given width is positive, zero wide otherwise, and
 * always as tall as the given height.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LanveNor.Ui.View
{
    public class CtmSplitEnclosingView : AbsoluteLayout
    {
        private bool m_dockRight;

        public CtmSplitEnclosingView() 
        {
            Initialize();
        }

        private void Initialize()
        {
			m_dockRight = false;

			// Byte channel values are divided by 255 to give the 0–1 floats that Color.FromRgba
			// takes.
			float r = 0x3e / 255.0f;
			float g = 0x3c / 255.0f;
			float b = 0x3b / 255.0f;

			BackgroundColor = Color.FromRgba(r, g, b, 1);
        }

        public bool IsDockRight
        {
            set { m_dockRight = value; } private get { return m_dockRight; }
        }
        public Rect rFrame
        {
            get
            {
                return Frame;
            }
            set
            {
                // This needs at least one child, because Children[0] throws on an empty layout.
                Rect rBound = GetLayoutBounds(Children[0]);

                if (value.Width > 0)
                {
                    rBound.Width = 250;
                    if (IsDockRight)
                    {
                        // X is set only when the panel expands, so collapsing keeps whatever X it
                        // had before.
                        rBound.X = 8;
                    }
                }
				else
				{
                    rBound.Width = 0;
                }
                rBound.Height = value.Height;
				
                SetLayoutBounds(Children[0], rBound);
            }
        }
    }
}
