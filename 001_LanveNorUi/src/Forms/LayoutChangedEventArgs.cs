/*
 * Carries one height value, fixed at construction and read-only afterward.
 */
using CoreGraphics;

namespace LanveNor.Ui.Forms
{
	public class LayoutChangedEventArgs
	{
		public float Height { get; private set; }

		public LayoutChangedEventArgs(float height)
		{
			Height = height;
		}
	}
}
