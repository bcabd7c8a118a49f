/*
 * ContentView whose constructor loads its XAML-declared layout through the generated
 * InitializeComponent.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace DRALEZO.FolderTree.Controls
{
	public partial class DefaultTreeViewNodeView : ContentView
	{
		public DefaultTreeViewNodeView ()
		{
			InitializeComponent();
		}
	}
}
