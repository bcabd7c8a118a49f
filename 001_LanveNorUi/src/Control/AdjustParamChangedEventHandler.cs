using LanveNor.Common;
using LanveNor.Ui.AdustPalette;

namespace LanveNor.Ui.Control
{
	/// <summary>
	/// Adjust param changed event handler.
	/// </summary>
	public delegate void AdjustParamChangedEventHandler(EAdjustmentParameters id, AdjustChangeParam param);
}
