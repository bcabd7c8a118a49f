/*
 * Tree node model that derives from BindableObject and implements the lazy-load, has-children and
 * plain node interfaces. Every property is a virtual auto-property, so subclasses can override any
 * of them. GetChildren holds a delegate that maps a node to a sequence of child nodes. The
 * protected SetProperty helper compares, stores, runs an optional callback and then raises
 * PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using LanveNor.Ui.Forms;

namespace DRALEZO.FolderTree.Core
{
	public class TreeViewNode : BindableObject, ILazyLoadTreeViewNode, IHasChildrenTreeViewNode, ITreeViewNode
	{
		public TreeViewNode ( )
		{
		}

		/// <summary>
		/// Every optional argument defaults to null, except isExtended, which defaults to false.
		/// </summary>
		public TreeViewNode ( string name, object value = null, ImageSource iconImageSrc = null, bool isExtended = false, IList< IHasChildrenTreeViewNode > children = null )
		{
		}

		public virtual string Name { get; set; }
		public virtual bool IsExtended { get; set; }
		public virtual object Value { get; set; }
		public virtual ImageSource IconImageSrc { get; set; }
		public virtual IList< IHasChildrenTreeViewNode > Children { get; set; }
		public virtual Func< ITreeViewNode, IEnumerable< IHasChildrenTreeViewNode > > GetChildren { get; set; }
		public virtual bool IsLeaf { get; set; }
		public virtual string EntryText { get; set; }
		public virtual bool IsEntryVisible { get; set; }
		public virtual double LayoutWidth { get; set; }

		protected virtual void SetProperty<T> ( ref T field, T value, Action<T> doAfter = null, [CallerMemberName] string propertyName = null )
		{
			// EqualityComparer<T>.Default handles null and value types, so setting "a" over "a",
			// or null over null, returns at once with no callback and no notification.
			if ( EqualityComparer<T>.Default.Equals( field, value ) ) return;
			field = value;
			if ( doAfter != null )
			{
				// The callback gets the new value before PropertyChanged is raised, so listeners
				// already see its side effects.
				doAfter( value );
			}
			// CallerMemberName fills propertyName with the calling property's name when no name is
			// passed.
			OnPropertyChanged( propertyName );
		}
	}
}
