using System;
using System.Collections.Generic;

namespace DRALEZO.FolderTree.Core
{
    /// <summary>
    /// ITreeViewNode which can have children.
    /// </summary>
    public interface ILazyLoadTreeViewNode : IHasChildrenTreeViewNode
    {
        /// <summary>
        /// Action which is invoked to get children of the node.
        /// </summary>
        Func<ITreeViewNode, IEnumerable<IHasChildrenTreeViewNode>> GetChildren { get; }
    }
}
