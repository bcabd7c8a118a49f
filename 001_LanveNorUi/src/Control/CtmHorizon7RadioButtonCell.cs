/*
 * A MAUI radio button that also carries an icon image, the icon's visibility, a layout rectangle
 * for the icon and tooltip text, all as bindable properties so that templates and styles can bind
 * to them. Each new cell starts with the same default icon. The constructor subscribes to the base
 * CheckedChanged event, so the icon is shown while the button is checked and hidden otherwise. The
 * Enabled wrapper sets IsEnabled and then recomputes visibility, so a disabled cell hides its
 * icon.
 */
using System;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using LanveNor.Common;

namespace LanveNor.Ui.Control
{
	//--------------------------------------------------------------------------
	// RadioButtonCell
	//--------------------------------------------------------------------------
	public class CtmHorizon7RadioButtonCell : RadioButton {
		public ImageSource IconImageSource {
			get { return (ImageSource)GetValue(IconImageSourceProperty); }
			set { SetValue(IconImageSourceProperty, value); }
		}
		public static readonly BindableProperty IconImageSourceProperty =
			BindableProperty.Create("IconImageSource",
									typeof(ImageSource),
									typeof(CtmHorizon7RadioButtonCell),
									default(ImageSource));

		public bool IconImageVisible {
			get { return (bool)GetValue(IconImageVisibleProperty); }
			set { SetValue(IconImageVisibleProperty, value); }
		}
		public static readonly BindableProperty IconImageVisibleProperty =
			BindableProperty.Create("IconImageVisible",
									typeof(bool),
									typeof(CtmHorizon7RadioButtonCell),
									null);

		public Rect IconLayout {
			get { return (Rect)GetValue(IconLayoutProperty); }
			set { SetValue(IconLayoutProperty, value); }
		}
		public static readonly BindableProperty IconLayoutProperty =
			BindableProperty.Create("IconLayout",
									typeof(Rect),
									typeof(CtmHorizon7RadioButtonCell),
									null);

		public string ToolTip {
			get { return (string)GetValue(ToolTipProperty); }
			set { SetValue(ToolTipProperty, value); }
		}
		public static readonly BindableProperty ToolTipProperty =
			BindableProperty.Create("ToolTip",
									typeof(string),
									typeof(CtmHorizon7RadioButtonCell),
									default(string));

		public bool Enabled {
			get { return IsEnabled; }
			set
			{
				IsEnabled = value;
				// This is recomputed here because CheckedChanged does not fire on enable changes.
				// For example, setting Enabled to false on a checked cell gives false, and setting
				// it back to true gives true.
				IconImageVisible = IsEnabled && IsChecked;
			}
		}

		//------------------------------------
		// Constructor
		//------------------------------------
		public CtmHorizon7RadioButtonCell()
		{
			// The string converts implicitly to an image source loaded from that file.
			IconImageSource = "select_auto.png";
			CheckedChanged += OnChcekChanged;
		}

		//------------------------------------
		// private function
		//------------------------------------
		private void OnChcekChanged(object sender, EventArgs evt)
		{
			// Visibility is taken from IsChecked alone, and IsEnabled is not read here.
			IconImageVisible = IsChecked;
		}
	}
}
