using System.Collections.Generic;

namespace DRALEZO.FolderTree.Core
{
    /// <summary>
    /// ITreeViewNode which can have children.
    /// </summary>
    public interface IHasChildrenTreeViewNode : ITreeViewNode
    {
        /// <summary>
        /// It will contain child nodes.
        /// </summary>
        IList<IHasChildrenTreeViewNode> Children { get; }

        /// <summary>
        /// If true it does not have any children.
        /// </summary>
        bool IsLeaf { get; set; }
    }
}
