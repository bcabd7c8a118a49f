/*
 * View whose Draw call hands all drawing to HandleDraw subscribers and draws nothing when none are
 * attached; Invalidate requests a new measure through InvalidateMeasure.
 */
using Microsoft.Maui.Graphics;

namespace LanveNor.Ui.Control
    {
    public class CtmRulerView : ContentView, IDrawable
        {
        public delegate void DrawHandler(ICanvas canvas, RectF dirtyRect);

        public event DrawHandler HandleDraw;

        public CtmRulerView()
            {
            }

        public void Draw(ICanvas canvas, RectF dirtyRect)
            {
            if (HandleDraw != null)
                HandleDraw(canvas, dirtyRect);
            }

        public void Invalidate()
            {
            base.InvalidateMeasure();
            }
        }
    }
