using System.Drawing;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Properties;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.Guide;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// Image Source Select
    /// </summary>
    public enum EmSelectImage
    {
        /// <summary>
        /// AUTO & CUSTOM 摜SOURCE
        /// </summary>
        ALL_SOURCE = 0,
        /// <summary>
        /// Ɍ݂܂VA95đΉj
        /// </summary>
        MARK_SOURCE,
        /// <summary>
        /// IE~b
        /// </summary>
        SELECT_SOURCE,
    }

    /// <summary>
    /// Batch adjustment change callback
    /// </summary>
    public delegate void cbClassAdjustParamChangeBatch();

    /// <summary>
    /// Batch palette parameter change callback
    /// </summary>
    /// <param name="id">ID</param>
    /// <param name="param">parameter</param>
    public delegate void cbClassPaletteParamChangeBatch(LanveNor.Common.EAdjustmentParameters id, LanveNor.Ui.AdustPalette.AdjustChangeParam param);

    /// <summary>
    /// Common structure for Item
    /// </summary>
    public struct stCmbData
    {
        /// <summary>
        /// index
        /// </summary>
        public int index;
        /// <summary>
        /// string
        /// </summary>
        public string stData;
    }
}
