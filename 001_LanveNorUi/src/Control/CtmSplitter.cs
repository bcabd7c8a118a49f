/*
 * Two splitter views. CtmSplitterDispThumb relays size notifications from its AbsLayout to
 * SplitterSizeChanged, keeping the original sender, while its setters and divider methods run no
 * code. CtmSplitterMainWindow starts with an empty divider rectangle and a cleared live-resize
 * flag, which ViewDidEndLiveResize then sets.
 */
using System;
using CoreGraphics;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
using UIKit;

namespace LanveNor.Ui.Control;

public partial class CtmSplitterDispThumb : ContentView
{
    public E_DISP_THUMB_STATUS eDispThumbStatus
    {
        set
        {

        }
    }

    public nfloat m_fMaxMinPoint
    {
        set
        {

        }
    }

    internal event EventHandler SplitterSizeChanged;
    public CtmSplitterDispThumb() : base()
    {
        // OnSizeChanged is handed to AbsLayout wrapped in a CustomHandlerEventSize, so size
        // changes reach SplitterSizeChanged.
        AbsLayout.ChildAdded(this, new CustomHandlerEventSize(OnSizeChanged));
    }

    #region event
    void OnSizeChanged(Object sender, EventArgs evt)
    {
        SplitterSizeChanged?.Invoke(sender, evt);
    }

    #endregion event

    public void SetPositionOfDivider(nfloat pos, int index)
    {

    }

    public void AdjustSubviews()
    {

    }
}

public class CtmSplitterMainWindow : ContentView
{
    internal event EventHandler EndLiveResize;
    #region Private Variables
    CGRect dividerRect;
    Boolean isViewDidEndLiveResize;
    #endregion

    #region Constructors

    public nfloat m_fMinPoint
    {
        set
        {
        }
    }

    public nfloat m_fMaxPoint
    {
        set
        {
        }
    }

    public CtmSplitterMainWindow() : base()
    {
        Initialize();
    }

    #endregion

    #region Public Methods
    void Initialize()
    {
        dividerRect = CGRect.Empty;
        isViewDidEndLiveResize = false;
    }

    public void AwakeFromNib()
    {

    }

    public void DrawDivider(CGRect rect)
    {

    }

    public void ViewDidEndLiveResize()
    {
        // Once set here, the flag is cleared only by Initialize, which runs in the constructor.
        isViewDidEndLiveResize = true;

    }

    public void SetPositionOfDivider(int x, int y)
    {
    }
    #endregion
}
