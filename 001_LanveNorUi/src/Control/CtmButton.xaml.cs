/*
 * Image button that picks its picture from a set of ImageSource properties based on its on/off
 * state, its enabled flag and pointer hover. Click and key handling go to the child handlerBox and
 * the m_onClicked event. Text changes, SetButtonType, ResetButton and pointer exit all lead into
 * Display, which chooses the resting image; pointer entry replaces it until the pointer leaves.
 */
using System;
using System.Diagnostics;
using Common.CommonUtility;
using Microsoft.Maui.Controls;
using LanveNor.Ui.Common;


namespace LanveNor.Ui.Control;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CtmButton : ContentView
{
    public ImageSource ImageStay { get; set; }
    public ImageSource HoverImage { get; set; }
    public ImageSource DownImage { get; set; }
    public ImageSource DisableImage { get; set; }
    public ImageSource OnImage { get; set; }
    public ImageSource OnHoverImage { get; set; }
    public ImageSource OnDownImage { get; set; }
    public ImageSource OnDisableImage { get; set; }

    /// <summary>
    /// Setting the title changes Cell.Text, which raises Cell.PropertyChanged and so runs Display
    /// again through OnTextChange.
    /// </summary>
    public string Title { get => Cell.Text; set => Cell.Text = value; }
    public string UniqueId { set => handlerBox.UniqueId = value; }
    /// <summary>
    /// A nonzero value marks the button as an on/off toggle, and Display reads State only in that
    /// case. SetButtonType stores 1 or 0.
    /// </summary>
    public nint Tag { get; set; }
    /// <summary>
    /// Changing Enabled or State does not redraw the button, so callers must call Display
    /// afterwards.
    /// </summary>
    public bool Enabled { get; set; } = true;
    public bool State { get; set; }
    public string ToolTip { set => handlerBox.Tooltip = value; }

    private event EventHandler m_onClicked;

    /// <summary>
    /// Write-only and additive: each assignment subscribes one more handler, and PerformClick
    /// invokes all of them.
    /// </summary>
    public EventHandler Activated { set => m_onClicked += value; }

    public CtmButton()
    {
        InitializeComponent();

        Cell.PropertyChanged += OnTextChange;
        Image.Source = this.ImageStay;
    }

    private void OnTextChange(object? sender, EventArgs evt)
    {
        Display();
    }

    public void SetButtonType(bool typeOnOFf) {
        this.Tag = typeOnOFf ? 1 : 0;
        Display();
    }

    public void Display() {
        // Example: State true, Tag 1 and Enabled false give OnDisableImage. State true with Tag 0
        // skips this branch, so an enabled button shows ImageStay.
        if (this.State && this.Tag != 0) {
            // on State button
            Image.Source = this.Enabled ? this.OnImage : this.OnDisableImage;
        }
        else if ( !Enabled) {
            // Disabled image display
            Image.Source = this.DisableImage;
        }
        else {
            // Primary Button
            Image.Source = this.ImageStay;
        }
    }
    #region Mouse Action
    /// <summary>
    /// Hover always shows HoverImage, ignoring State and Enabled, and leaving restores
    /// the image Display would pick.
    /// </summary>
    private void _PointerEntered(object sender, EventArgs e)
    {
        this.Image.Source = this.HoverImage;
    }
    private void _PointerExited(object sender, EventArgs e)
    {
        Display();
    }
    private void _PointerPressed(object sender, EventArgs e)
    {
        Debug.WriteLine($"_PointerPressed: {Title}");
    }
    private void _PointerReleased(object sender, EventArgs e)
    {
        Debug.WriteLine($"_PointerReleased: {Title}");
    }
    #endregion

    public void ResetButton() {
        this.State = false;
        this.Tag = 0;
        this.Enabled = true;
        Display();
    }

    public void PerformClick(Object sender) {
        // The sender parameter is ignored; handlers always receive this button and
        // EventArgs.Empty.
        m_onClicked?.Invoke(this, EventArgs.Empty);
    }
    public void AddKeyHandle(KeyEventHandler handle) {
        handlerBox.KeyPressed += handle;
    }
    public void RemoveKeyHandle(KeyEventHandler handle) {
        handlerBox.KeyPressed -= handle;
    }
    public void AddKeyReleasedHandle(KeyEventHandler handle){
        handlerBox.KeyReleased += handle;
    }
    public void RemoveKeyReleasedHandle(KeyEventHandler handle){
        handlerBox.KeyReleased -= handle;
    }
}
