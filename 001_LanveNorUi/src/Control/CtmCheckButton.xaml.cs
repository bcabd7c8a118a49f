/*
 * Implements a MAUI check box drawn from a base image plus a check icon, with its state kept in a
 * private flag. Taps toggle it through the Checked setter. Only taps raise CheckedChanged; setting
 * Checked or State, or calling PerformClick, changes the image without raising the event. While
 * disabled, the value is frozen and the image and text are greyed.
 */
using LanveNor.Ui.Common;
using UIKit;

namespace LanveNor.Ui.Control;

public partial class CtmCheckButton : ContentView
{
    public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(CtmRadioButton), null);

    private int m_hoverState;

    private bool m_bChecked;

    /// <summary>
    /// True only inside the tap handler, so that only user taps raise CheckedChanged.
    /// </summary>
    private bool bCheckEventSend;

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set
        {
            SetValue(TitleProperty, value);
        }
    }

    public string ToolTip
    {
        get
        {
            return handlerBox.Tooltip;
        }
        set
        {
            handlerBox.Tooltip = value;
        }
    }

    public bool Checked
    {
        get
        {
            return m_bChecked;
        }
        set
        {
            // Any assignment is ignored while disabled, including through State and PerformClick.
            if (!Enabled)
            {
                return;
            }
            if (m_bChecked != value)
            {
                m_bChecked = value;
                SetImage();
                // Runs only when the value actually changes. Setting the same value again neither
                // redraws nor raises the event.
                if (bCheckEventSend && CheckedChanged != null)
                {
                    this.CheckedChanged(this, EventArgs.Empty);
                }
            }
        }
    }

    public bool State
    {
        get
        {
            return Checked;
        }
        set
        {
            Checked = value;
        }
    }

    public event EventHandler? CheckedChanged;

    public EventHandler Activated
    {
        get
        {
            return CheckedChanged;
        }
        set
        {
            if (CheckedChanged != null)
            {
                // Removing a delegate from itself leaves null, so this setter replaces every
                // handler. For example, with handlers A and B subscribed, assigning C leaves only
                // C.
                CheckedChanged -= CheckedChanged;
            }
            CheckedChanged = (EventHandler)Delegate.Combine(CheckedChanged, value);
        }
    }

    public bool Enabled
    {
        get
        {
            return IsEnabled;
        }
        set
        {
            IsEnabled = value;
            SetImage();
            // Greys the label together with the image so both follow the enabled state.
            ButtonText.TextColor = IsEnabled == true ? Colors.White : Colors.Gray;
        }
    }

    public CtmCheckButton()
    {
        InitializeComponent();

        // Use a TapGestureRecognizer to handle taps
        var tapGestureRecognizer = new TapGestureRecognizer();
        tapGestureRecognizer.Tapped += (s, e) =>
        {
            // The flag is raised only around the toggle so the Checked setter knows the change
            // came from a tap.
            bCheckEventSend = true;
            Checked = !Checked;
            bCheckEventSend = false;
        };
        GestureRecognizers.Add(tapGestureRecognizer);

        SetImage();
    }
    public void OnHandlerChanged(object? sender, EventArgs evt)
    {
        // Runs only once the layout has a native view. It recolours every native label to match
        // the enabled state.
        if (AbsLayout.Handler?.PlatformView as UIView != null)
        {
            UIView[] views = (AbsLayout.Handler.PlatformView as UIView).Subviews;
            NSUtility.SetupResourceTxt(views);
            foreach (var view in views) {
                var label = view as UILabel;

                if (label != null) {
                    label.TextColor = IsEnabled == true ? UIColor.White : UIColor.Gray;                        
                }
            }
        }
    }
    private void SetImage()
    {
        // Priority is disabled, then hover, then stay.
        if (IsEnabled == false)
        {
            BaseImage.Source = "checkbox_nonactive.png";
        }
        else if (m_hoverState != 0)
        {
            BaseImage.Source = "chkbox_rollover.png";
        }
        else
        {
            BaseImage.Source = "chkbox_stay.png";
        }
        // The check icon follows Checked even while the box is disabled.
        IconImage.IsVisible = Checked;
    }

    public void PerformClick(object sender)
    {
        // Toggles without raising CheckedChanged, because bCheckEventSend is false here.
        Checked = !Checked;
    }
}
