/*
 * ContentView for one tree node, built from an IHasChildrenTreeViewNode, a DataTemplate and a
 * NodeArrowTheme. It has a handler with the NotifyCollectionChangedEventArgs signature, a
 * handler-changed callback, and public calls to change the arrow theme, contract, remove children
 * and show or hide the extend button.
 */
using System;
using System.Collections.Specialized;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using LanveNor.Ui.Control;

using DRALEZO.FolderTree.Core;

namespace DRALEZO.FolderTree.Controls
{
	public class TreeViewNodeView : ContentView
	{
		public TreeViewNodeView ( IHasChildrenTreeViewNode node, DataTemplate itemTemplate, NodeArrowTheme theme )
		{
		}

		void Children_CollectionChanged ( object sender, NotifyCollectionChangedEventArgs e )
		{
		}

		public void UpdateArrowTheme ( NodeArrowTheme theme )
		{
		}

		public void Contract ( )
		{
		}

		public void RemoveChildren ( )
		{
		}

		void OnHandlerChanged ( object sender, EventArgs e )
		{
		}

		public void SetExtendButtonVisibility ( bool isVisible )
		{
		}
	}
}
