/*
 * Shared UI declarations: a DispRectDragged delegate and a ulong paper orientation enum.
 */
using System;


namespace LanveNor.Ui
{
	public delegate void DispRectDraggedEventHandler(System.Object sender, DispRectDraggedEventArgs e);

	public enum NSPaperOrientation : ulong { Portrait, Landscape };
}
