using LanveNor.Common;
using Microsoft.Maui.Controls;

namespace DRALEZO.FolderTree.Core
{
    /// <summary>
    /// Node which will be added to tree view.
    /// </summary>
    public interface ITreeViewNode
    {
        /// <summary>
        /// Name of the node.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Image source of the icon.
        /// </summary>
        ImageSource IconImageSrc { get; set; }

		/// <summary>
		///      The value associated with this node.
		/// </summary>
        object Value { get; set; }

        /// <summary>
        /// If true children are visible on the tree view.
        /// </summary>
        bool IsExtended { get; set; }

        /// <summary>
        /// Reflect the Text content of the EntryTextBox to this EntryText.
        /// </summary>
        string EntryText { get; set; }

        /// <summary>
        /// The Visible state of EntryTextBox corresponding to this node.
        /// </summary>
        bool IsEntryVisible { get; set; }

        /// <summary>
        /// The Width of the view that this node lives in.
        /// </summary>
        double LayoutWidth { get; set; }
    }
}
