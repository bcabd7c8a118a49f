/*
 * Event-argument types that carry pointer positions for picture events: a click location, a drag
 * that adds the previous location, and a mouse-move location. The move type does not derive from
 * the click type.
 */
using Microsoft.Maui.Graphics;

using LanveNor.Common;

namespace LanveNor.Ui.Control
{
	//--------------------------------------------------------------------------
	//  PictureClickEvent data
	//--------------------------------------------------------------------------
	public class PictClickEventArgs
	{
		public Point Location {get; private set;}

		public PictClickEventArgs(Point location)
		{
			Location = location;
		}
	}
	
	//--------------------------------------------------------------------------
	//  PictureDraggedEvent data
	//--------------------------------------------------------------------------
	public class PictDraggedEventArgs : PictClickEventArgs
	{
		public Point OldLocation {get; private set;}

		/// <summary>
		/// The new position comes first. For example, a drag from (10,20) to (15,20) gives Location
		/// (15,20) and OldLocation (10,20).
		/// </summary>
		public PictDraggedEventArgs(Point location, Point oldLocation) :
			base(location)
		{
			OldLocation = oldLocation;
		}
	}

	//--------------------------------------------------------------------------
	//  PictureMouseMoveEvent data
	//--------------------------------------------------------------------------
	public class PictMouseMovedEventArgs
	{
		public Point Location {get; private set;}

		public PictMouseMovedEventArgs(Point location)
		{
			Location = location;
		}
	}
}
