using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// ツールバーボタン: a CtmButtonRepair whose click handler may keep it pressed after the
    /// mouse-up (isStayAfterMouseUp), so that it shows its click image while what it opened stays
    /// open. The flag holds for one mouse-up; leaving the button draws it as usual again.
    /// </summary>
    public class CtmToolBarButton : CtmButtonRepair
    {
        /// <summary>
        /// マウスアップ後も押下状態を保持する (set by the click handler, which runs before the mouse-up)
        /// </summary>
        public bool isStayAfterMouseUp { get; set; }

        /// <summary>
        /// マウスアップメソッド
        /// </summary>
        /// <param name="e">MouseEventargs</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (isStayAfterMouseUp)
            {
                isStayAfterMouseUp = false;
                if (ImageClick != null)
                {
                    BackgroundImage = ImageClick;
                }
            }
        }
    }
}
