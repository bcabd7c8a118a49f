/*
 * Bare MAUI view implementing IMyBox that turns platform pointer, mouse and key input into events.
 * Platform code calls the Send methods, which raise the matching event with a null sender. The
 * tooltip, unique id, parent object and first-responder flag are write-only and are only stored
 * here.
 */
using System;
using System.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Control;

public class MyBox: Microsoft.Maui.Controls.View, IMyBox
{
    private bool _isFirstResponder;
    private string _toolTip;
    private string _uniqueId;
    private object _parentObject;

    public MyBox()
    {
    }

    /// <summary>
    /// The new modifier hides View.PointerEntered, so subscribers that use a View reference get the
    /// base event, not this one.
    /// </summary>
    public new event EventHandler PointerEntered;

    /// <inheritdoc />
    public event MouseEventHandler PointerMoved;

    /// <inheritdoc />
    public event EventHandler PointerExited;

    /// <inheritdoc />
    public event EventHandler PointerPressed;

    /// <inheritdoc />
    public event EventHandler PointerReleased;

    /// <inheritdoc />
    public event MouseEventHandler MouseDown;

    /// <inheritdoc />
    public event MouseEventHandler MouseUp;

    /// <inheritdoc />
    public event MouseEventHandler MouseDrag;

    /// <inheritdoc />
    public event KeyEventHandler KeyPressed;

    /// <inheritdoc />
    public event KeyEventHandler KeyReleased;

    [EditorBrowsable(EditorBrowsableState.Never)]
    public new void SendPointerEntered() {
        PointerEntered?.Invoke(null, EventArgs.Empty);
    }

    public void SendPointerMoved(double x, double y) {
        // Mouse-style events carry arguments built by MouseEvent from the coordinates. The flags
        // parameter of SendMouseUp and SendMouseDrag is not passed on.
        PointerMoved?.Invoke(null, this.MouseEvent(x,y));
    }

    public void SendPointerExited() {
        PointerExited?.Invoke(null, EventArgs.Empty);
    }

    public void SendPointerPressed() {
        PointerPressed?.Invoke(null, EventArgs.Empty);
    }

    public void SendPointerReleased() {
        PointerReleased?.Invoke(null, EventArgs.Empty);
    }

    public void SendMouseDown(double x, double y) {
        MouseDown?.Invoke(null, this.MouseEvent(x,y));
    }

    public void SendMouseUp(double x, double y, long flags) {
        MouseUp?.Invoke(null, this.MouseEvent(x,y));
    }

    public void SendMouseDrag(double x, double y, long flags) {
        MouseDrag?.Invoke(null, this.MouseEvent(x,y));
    }

    /// <summary>
    /// Both setters write the same field, with 0 giving false and any other value true, so
    /// whichever is set last wins.
    /// </summary>
    public int CanBecomeFirstResponder { set =>  _isFirstResponder = value == 0 ? false : true; }
    public int IsFirstResponder { set =>  _isFirstResponder = value == 0 ? false : true; }
    public string Tooltip { set => _toolTip = value; }

    public string UniqueId { set => _uniqueId = value; }

    public object ParentObj { set => _parentObject = value; }
}
