/*
 * Describes a MAUI view that exposes pointer, mouse and key events, each paired with a Send method
 * for delivering that input, plus tooltip and first-responder state. Key events use
 * KeyEventHandler, whose ref bool lets a handler mark the key handled, and the two key Send
 * methods return a bool.
 */
using System;
using UIKit;
using Foundation;
using CoreGraphics;

using Microsoft.Maui;
using Microsoft.Maui.Graphics;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// Project control interface.
    /// </summary>
	public interface IMyBox : IView, IElement, ITransform
	{
		event EventHandler PointerEntered;
		event MouseEventHandler PointerMoved;
		event EventHandler PointerExited;
		event EventHandler PointerPressed;
		event EventHandler PointerReleased;
		event MouseEventHandler MouseDown;
		event MouseEventHandler MouseUp;
		event MouseEventHandler MouseDrag;
		event KeyEventHandler KeyPressed;
		event KeyEventHandler KeyReleased;

		void SendPointerEntered();
		void SendPointerMoved(double x, double y);
		void SendPointerExited();
		void SendPointerPressed();
		void SendPointerReleased();
		void SendMouseDown(double x, double y);
		void SendMouseUp(double x, double y, long flags);
		void SendMouseDrag(double x, double y, long flags);
		bool SendKeyPressed(long code, long flags);
		bool SendKeyReleased(long code, long flags);

		/// <summary>
		/// Both responder flags are int values, not bool.
		/// </summary>
		int CanBecomeFirstResponder { get; set; }
		int IsFirstResponder { get; set; }
		string Tooltip { get; set; }
	}
}
