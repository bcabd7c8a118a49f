/*
 * Event data for a chart point change: whether the move has ended, and the reported color value.
 */
using System;

namespace LanveNor.Ui.UiParts
{
	public class EventArgsColorPoint : EventArgs
	{
		public EventArgsColorPoint(bool _bMoveEnd, LanveNor.Common.FColorFloat _CMY)
		{
			bMoveEnd = _bMoveEnd;
			CMY = _CMY;
		}
		public bool bMoveEnd { get; set; }
		public LanveNor.Common.FColorFloat CMY { get; set; }
	}
}
