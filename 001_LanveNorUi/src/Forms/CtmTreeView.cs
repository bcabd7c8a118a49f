/*
 * Content view that holds nothing but a settable selected-row index.
 */
using Microsoft.Maui.Controls;
using UIKit;
using Foundation;
using CoreGraphics;

namespace LanveNor.Ui.Forms
{
	public class CtmTreeView : ContentView
	{
        public int SelectedRow { get; set; }
        
	}
}
