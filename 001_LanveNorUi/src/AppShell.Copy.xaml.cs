/*
 * Shell subclass whose constructor builds its XAML-declared content through InitializeComponent.
 */
using Microsoft.Maui.Controls;

using DRALEZO.FolderTree.Core;

namespace LanveNor.Ui
{
	public partial class AppShell : Shell
	{
		public AppShell ()
		{
			InitializeComponent();
		}
	}
}
