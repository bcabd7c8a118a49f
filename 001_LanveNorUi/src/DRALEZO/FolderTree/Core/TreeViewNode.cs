/*
 * Provides a bindable tree node that loads its children on demand. Every settable property goes
 * through SetProperty, which stores the value and raises PropertyChanged only when it changes. A
 * node's children come either from the Children list or from the GetChildren delegate. IsLeaf is
 * worked out from those two unless it has been set explicitly.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace DRALEZO.FolderTree.Core
{
    public class TreeViewNode : BindableObject, ILazyLoadTreeViewNode
    {
        /// <summary>
        /// Starts as an empty ObservableCollection, so Children is never null unless a caller
        /// assigns null.
        /// </summary>
        public virtual IList<IHasChildrenTreeViewNode> Children { get; set; } = new ObservableCollection<IHasChildrenTreeViewNode>();

        public TreeViewNode() { }

        public TreeViewNode(string name, object value = null, ImageSource iconImageSrc = null, bool isExtended = default, IList<IHasChildrenTreeViewNode> children = null)
        {
            Name = name;
            Value = value;
            IconImageSrc = iconImageSrc;
            IsExtended = isExtended;
            // A null argument keeps the default empty collection. Otherwise the given list itself
            // is stored, not a copy.
            if (children != null)
            {
                Children = children;
            }
        }

        /// <summary>
        /// Null means the leaf state has not been set and is computed. True or false overrides the
        /// computation.
        /// </summary>
        private bool? _isLeaf;

        private string name;
        public virtual string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }

        private bool isExtended;
        public virtual bool IsExtended
        {
            get => isExtended;
            set => SetProperty(ref isExtended, value);
        }

        private object value;
        public virtual object Value
        {
            get => value;
            set => SetProperty(ref this.value, value);
        }


        private ImageSource iconImageSrc;
        public virtual ImageSource IconImageSrc
        {
            get => iconImageSrc;
            set => SetProperty(ref iconImageSrc, value);
        }


        public virtual Func<ITreeViewNode, IEnumerable<IHasChildrenTreeViewNode>> GetChildren { get; set; }

        public virtual bool IsLeaf
        {
            // For example, a new node with no children and no GetChildren reports true. Once
            // GetChildren is assigned it reports false, unless IsLeaf was set.
            get => _isLeaf ?? (!Children.Any() && GetChildren == null);
            set => SetProperty(ref _isLeaf, value);
        }


        private string entryText;
        public virtual string EntryText
        {
            get => entryText;
            set => SetProperty(ref entryText, value);
        }


        private bool isEntryVisible;
        public virtual bool IsEntryVisible
        {
            get => isEntryVisible;
            set => SetProperty(ref isEntryVisible, value);
        }

        /// <summary>
        /// Starts at -1 until assigned.
        /// </summary>
        private double layoutWidth = -1;
        public virtual double LayoutWidth
        {
            get => layoutWidth;
            set => SetProperty(ref layoutWidth, value);
        }

        protected virtual void SetProperty<T>(
            ref T field,
            T value,
            Action<T> doAfter = null,
            [CallerMemberName] string propertyName = null)
        {
            // Uses the type's default equality. Assigning an equal value raises no event and skips
            // doAfter.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }

            field = value;
            OnPropertyChanged(propertyName);

            if (doAfter != null)
            {
                doAfter(value);
            }
        }
    }
}
