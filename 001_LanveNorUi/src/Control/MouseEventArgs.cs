/*
 * Immutable event-argument carriers: one holds a mouse location with optional modifier flags, the
 * other a key code with modifier flags. Every value is set only through a constructor.
 */
using Microsoft.Maui.Graphics;

namespace LanveNor.Ui.Control;


public class MouseEventArgs
{
    //
    // [in] Location of Mouse
    //
    public Point Location { get; private set; }

    /// <summary>
    /// Stays 0 when either of the two constructors without flags is used.
    /// </summary>
    public long ModifierFlags { get; private set; }

    //
    // constructor
    //
    public MouseEventArgs(Point p)
    {
        this.Location = p;
    }
    //
    // constructor
    //
    public MouseEventArgs(double X, double Y)
    {

        this.Location = new Point(X, Y);
    }

    //
    // constructor
    //
    public MouseEventArgs(double X, double Y, long flags)
    {

        this.Location = new Point(X, Y);
        this.ModifierFlags = flags;
    }
}





public class KeyEventArgs
{
    //
    // KeyCode
    //
    public long KeyCode { get; private set; }

    public long ModifierFlags { get; private set; }

    //
    // constructor
    //
    public KeyEventArgs(long code, long flags)
    {

        this.KeyCode = code;
        this.ModifierFlags = flags;
    }
}
