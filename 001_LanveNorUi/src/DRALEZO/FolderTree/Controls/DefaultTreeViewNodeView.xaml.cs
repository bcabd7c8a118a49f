/*
 * Code-behind for a tree node view that only loads its XAML-defined layout.
 */
namespace DRALEZO.FolderTree.Controls;

public partial class DefaultTreeViewNodeView : ContentView
{
	public DefaultTreeViewNodeView()
	{
		InitializeComponent();
	}
}
