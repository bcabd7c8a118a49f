using System;

namespace LanveNor.Ui.View
{
	/// <summary>
	/// State for each column.
	/// </summary>
	[Flags]
	public enum ColumnState
	{
		/// <summary>
		/// None state.
		/// </summary>
		None = 0x00,

		/// <summary>
		/// Mouse hovered.
		/// </summary>
		Hovered = 0x01,

		/// <summary>
		/// Separator Hovered.
		/// </summary>
		SeparatorHovered = 0x02,

		/// <summary>
		/// Separator Selected.
		/// </summary>
		SeparatorSelected = 0x04,

		/// <summary>
		/// Column that will be used to sort.
		/// </summary>
		SortColumn = 0x08
	}
}
