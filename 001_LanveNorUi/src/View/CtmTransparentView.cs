/*
 * A ContentView whose only behaviour is a background colour built from red, green, blue and alpha
 * components in the 0–1 range.
 */
using UIKit;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LanveNor.Ui.View
{
	public class CtmTransparentView : ContentView
	{
        /// <summary>
        /// 128/255, about 0.5.
        /// </summary>
        public const float kAlpha4DeFringe = 128f / 255f;
        private void Initialize()
        {
        }

        public CtmTransparentView(float r, float g, float b, float fcgFloatAlpha)
        {
            this.BackgroundColor = Microsoft.Maui.Graphics.Color.FromRgba(r, g, b, fcgFloatAlpha);
            this.Initialize();
        }

    }
}
