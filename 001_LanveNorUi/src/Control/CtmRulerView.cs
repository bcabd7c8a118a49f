/*
 * A ContentView that hosts a GraphicsView with itself as the drawable. Each redraw is passed to
 * HandleDraw subscribers as a PaintEventArgs holding the canvas and the dirty rectangle.
 * Invalidate asks the hosted view to redraw, which leads back into Draw. DispRectUpdatedEventArgs
 * bundles a size with a display rectangle.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using CoreGraphics;

using LanveNor.Common;

namespace LanveNor.Ui.Control
{
	//--------------------------------------------------------------------------
	//  DispRectUpdatedEvent data
	//--------------------------------------------------------------------------
	public class DispRectUpdatedEventArgs
	{
		public CGSize Size {get; private set;}
		public CGRect DispRect {get; private set;}

		public DispRectUpdatedEventArgs(CGSize size, CGRect dispRect)
		{
			Size =size;
			DispRect = dispRect;
		}
	}

	public class PaintEventArgs
	{
		public ICanvas? Graphics { get; private set; }
		public RectF Rect { get; private set; }

		public PaintEventArgs(ICanvas canvas, RectF dirtyRect)
		{
			Graphics = canvas;
			Rect = dirtyRect;
		}
	}

	//--------------------------------------------------------------------------
	// ContentView extend class
	//--------------------------------------------------------------------------
	public class CtmRulerView : ContentView, IDrawable
	{
		public delegate void DrawHandler(object sender, PaintEventArgs canvas);
		public event DrawHandler? HandleDraw;

		public CtmRulerView()
		{
			Content = new GraphicsView
			{
				Drawable = this
			};
		}

		public void Draw(ICanvas canvas, RectF dirtyRect)
		{
			// With no subscriber attached, this pass draws nothing.
			HandleDraw?.Invoke(this, new PaintEventArgs(canvas, dirtyRect));
		}

		public void Invalidate()
		{
			(Content as GraphicsView)!.Invalidate();
		}
	}
}
