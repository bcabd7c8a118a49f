/*
 * A ToolStrip renderer that draws neither button backgrounds nor the tool strip border, because
 * both overrides are empty.
 */
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
    public class CtmToolStripProfessionalRenderer : ToolStripProfessionalRenderer
    {

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}
