/*
 * Radio button cell whose first handlerImage entry is its icon, with setters for its source,
 * visibility and absolute-layout bounds plus a tooltip text. Each checked-state change shows the
 * icon only while checked, overriding IconImageVisible, and Enabled applies to both button and
 * icon.
 */
namespace LanveNor.Ui.Control
    {
    public partial class CtmHorizon7RadioButtonCell : RadioButton
        {
        public ImageSource IconImageSource { set { handlerImage[0].Source = value; } }
        public Boolean IconImageVisible { set { handlerImage[0].IsVisible = value; } }
        public Rect IconLayout { set { AbsoluteLayout.SetLayoutBounds(handlerImage[0], value); } }
        public new String ToolTip { set { this.SetValue(ToolTipProperties.TextProperty, value); } }
        public new Boolean Enabled { set { base.IsEnabled = value; handlerImage[0].IsEnabled = value; } }

        public CtmHorizon7RadioButtonCell()
            {
            CheckedChanged += OnChcekChanged;
            }

        void OnChcekChanged(Object sender, EventArgs evt)
            {
            handlerImage[0].IsVisible = this.IsChecked;
            }
        }
    }
