using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// ツールバーのボタン
    /// </summary>
    /// <remarks>
    /// A Click handler that sets isStayAfterMouseUp keeps the button drawn pressed after the mouse
    /// is released (for a button whose drop-down stays open); the flag is used up by that release.
    /// </remarks>
    public class CtmToolBarButton : CtmButton
    {
        /// <summary>このマウスアップ後も押下表示のままにする</summary>
        public bool isStayAfterMouseUp = false;

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The base raises Click, where a handler may set the flag.
            base.OnMouseUp(e);
            if (isStayAfterMouseUp)
            {
                isStayAfterMouseUp = false;
                Sts = 1;
                Invalidate();
            }
        }
    }
}
