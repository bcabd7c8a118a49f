/*
 * Radio button cell whose first handlerImage entry is its icon. The setters change the icon's
 * source, visibility and absolute-layout bounds. Each checked-state change shows the icon only
 * while checked, overriding an earlier IconImageVisible value, and Enabled applies to both button
 * and icon.
 */
namespace LanveNor.Ui.Control
    {
    public partial class CtmHorizon5RadioButtonCell : RadioButton
        {
        public ImageSource IconImageSource { set { handlerImage[0].Source = value; } }
        public Boolean IconImageVisible { set { handlerImage[0].IsVisible = value; } }
        public Rect IconLayout { set { AbsoluteLayout.SetLayoutBounds(handlerImage[0], value); } }
        public new Boolean Enabled { set { base.IsEnabled = value; handlerImage[0].IsEnabled = value; } }

        public CtmHorizon5RadioButtonCell()
            {
            CheckedChanged += OnChcekChanged;
            }

        void OnChcekChanged(Object sender, EventArgs evt)
            {
            handlerImage[0].IsVisible = this.IsChecked;
            }
        }
    }
