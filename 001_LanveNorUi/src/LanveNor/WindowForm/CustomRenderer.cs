/*
 * Replaces the professional renderer's button background with a Color.Transparent fill, so
 * ToolStrip buttons get no painted background.
 */
using System.Windows.Forms;
using System.Drawing;

namespace LanveNor.WindowForm
{
    /// <summary>
    /// Toolstrip用クラス
    /// </summary>
    public class CustomRenderer : ToolStripProfessionalRenderer
    {
        /// <summary>
        ///  ボタンの背景色を透明化する
        /// </summary>
        /// <param name="e">ボタン情報</param>
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            // The cast requires a ToolStripButton; any other item type throws
            // InvalidCastException.
            ToolStripButton button = (ToolStripButton)e.Item;
            SolidBrush backBr = new SolidBrush(Color.Transparent);
            e.Graphics.FillRectangle(backBr, button.ContentRectangle);
            backBr.Dispose();
        }
    }
}
