/*
 * Declares a border line style enum with explicit, non-sequential values and a two-state mode
 * enum.
 */
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// ǧ`Ԃ
    /// </summary>
    public enum BorderStyle
    {
        None = 0,
        Dash = 2,
        DashDot = 4,
        DashDotDot = 5,
        Dot = 3,
        Solid = 1,
    }

    public enum ModeStatus
    {
        ReSize = 0,
        Stay,
    }
}
