using System.Resources;
using System.Runtime.Versioning;
using System.Windows.Forms;
using LanveNor.Common;

namespace LanveNor
{
    /// <summary>
    /// Dortanex.PhotoPra\bhmpÂ\؍XV^Cv
    /// </summary>
    enum UpdateStatus
    {
        /// <summary>
        /// Zero is the default value, so an UpdateStatus that has not been set reads as Stay until
        /// something assigns one of the other members.
        /// </summary>
        Stay = 0,								// XV͂܂邷
        /// <summary>
        /// The two members after Stay are implicitly numbered 1 and 2, so putting a new member
        /// between them renumbers any stored or compared values.
        /// </summary>
        ImageListItemClick,			// CWNǸ
        TreeViewSelectFolder,			// tH_[ǸނɑIB
    }

    /// <summary>
    /// Adjust avbgpbOĂȺĂяu֐(API_AdjustTab)őzpXbhւn֐^
    /// LanveNor.UI.Control.AdjpaletteClass(cЁc)ŐŹ
    /// </summary>
    /// <param name="id">ID</param>
    /// <param name="param">_CA</param>
    public delegate void cbClassGuideParamChange(LanveNor.Common.EAdjustmentParameters id, LanveNor.Ui.Guide.GuideParamBase param);

    /// <summary>
    /// Adjust pbgpbOpXbhւn֐^
    /// </summary>
    /// <param name="id">ID</param>
    /// <param name="param">_CA</param>
    public delegate void cbClassPaletteParamChange(LanveNor.Common.EAdjustmentParameters id, LanveNor.Ui.AdustPalette.AdjustChangeParam param);
}
