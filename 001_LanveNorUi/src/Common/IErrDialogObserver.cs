/*
 * Declares an interface whose single method notifies an implementer of closing on error.
 */
namespace LanveNor.Ui.Common
{
    /// <summary>
    /// ̃dirh~p
    /// </summary>
    public interface IErrDialogObserver
    {
        void WillCloseByError();
    }
}
