/*
 * Extends the MAUI radio button with bindable properties for an icon image, its visibility and a
 * layout rectangle, so that bindings can show the icon only on the selected cell. The constructor
 * assigns a default icon file and subscribes to CheckedChanged, so each later check change copies
 * IsChecked into IconImageVisible. The Enabled setter recomputes visibility from both the enabled
 * and the checked state.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LanveNor.Ui.Control
{
    public class CtmHorizon5RadioButtonCell : RadioButton
    {
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(
                "IconImageSource", typeof(ImageSource), typeof(CtmHorizon5RadioButtonCell), null);

        public ImageSource IconImageSource
        {
            get { return (ImageSource)GetValue(IconImageSourceProperty); }
            set { SetValue(IconImageSourceProperty, value); }
        }

        public static readonly BindableProperty IconImageVisibleProperty = BindableProperty.Create(
                "IconImageVisible", typeof(bool), typeof(CtmHorizon5RadioButtonCell), null);

        public bool IconImageVisible
        {
            get { return (bool)GetValue(IconImageVisibleProperty); }
            set { SetValue(IconImageVisibleProperty, value); }
        }

        //============================================================================================================
        public static readonly BindableProperty IconLayoutProperty = BindableProperty.Create(
                "IconLayout", typeof(Rect), typeof(CtmHorizon5RadioButtonCell), null);

        public Rect IconLayout
        {
            get { return (Rect)GetValue(IconLayoutProperty); }
            set { SetValue(IconLayoutProperty, value); }
        }
        //============================================================================================================

        public bool Enabled
        {
            get
            {
                return base.IsEnabled;
            }
            set
            {
                base.IsEnabled = value;
                // Visibility needs both flags, so disabling a checked cell hides its icon and
                // enabling it again shows the icon.
                this.IconImageVisible = base.IsEnabled && base.IsChecked;
            }
        }

        public CtmHorizon5RadioButtonCell()
        {
            // The string converts implicitly to an image source that loads this file name.
            IconImageSource = "select_auto.png";

            this.CheckedChanged += OnChcekChanged;
        }

        private void OnChcekChanged(object sender, System.EventArgs evt)
        {
            // Only the checked state is read here, not the enabled state.
            this.IconImageVisible = base.IsChecked;
        }
        //============================================================================================================
    }
}
