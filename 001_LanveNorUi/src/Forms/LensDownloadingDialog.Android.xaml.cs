/*
 * Shows a modal page while a lens version check runs, and closes it from either a close timer or
 * the cancel button. OnHandlerChangedLayout starts the check once the layout gets its handler.
 * dialogCancel cancels the running task through soruce unless isTaskFinish is set. execCloseTimer
 * closes the page only while timCloseStartInterval is still set.
 */
using LanveNor.Common;

namespace LanveNor.Ui.Forms;

public partial class LensDownloadingDialog : CtmPage4Modal
{
    /// <title>create LensDownloadingDialog</title>
    /// <summary>create LensDownloadingDialog on Android/Forms/OtherDialog/LensUpdate</summary>
    public LensDownloadingDialog()
    {
        InitializeComponent();
    }

    /// <title>AwakeFromNib</title>
    /// <summary>AwakeFromNib on Android/Forms/OtherDialog/LensUpdate</summary>
    /// <returns>void</returns>
    public void AwakeFromNib()
    {
        btnCancel.Click += dialogCancel;
    }

    /// <title>Dispose</title>
    /// <summary>Dispose on Android/Forms/OtherDialog/LensUpdate</summary>
    /// <returns>void</returns>
    protected new void Dispose(bool disposing)
    {
        // new hides the base Dispose instead of overriding it, so this body runs only when called
        // through a LensDownloadingDialog reference.
        if (disposing)
        {
            removeAndDispose(textMessage);
            removeAndDispose(AbsLayout);
        }

        base.Dispose(disposing); // CtmPage4Modalの存在から、明示的に呼び出しが必要
    }

    private void OnHandlerChangedLayout(object sender, System.EventArgs evt)
    {
        StartCheckLensVersion();
    }

    /// <title>timCloseTick</title>
    /// <summary>timCloseTick on Android/Forms/OtherDialog/LensUpdate</summary>
    /// <returns>void</returns>
    public void timCloseTick(object sender)
    {
        execCloseTimer();
    }

    /// <title>execCloseTimer</title>
    /// <summary>execCloseTimer on Android/Forms/OtherDialog/LensUpdate</summary>
    /// <returns>void</returns>
    private void execCloseTimer()
    {
        // The null check lets only the first tick dispose the timer and close the page; later
        // ticks find it cleared.
        if (timCloseStartInterval != null)
        {
            timCloseStartInterval.Dispose();
            timCloseStartInterval = null;
            Page.Close();
        }
    }


    public void dialogCancel(object sender, System.EventArgs e)
    {
        // Clearing the timer first makes any later tick skip closing the page.
        timCloseStartInterval = null;

        //cancel
        if (isTaskFinish == false)
            soruce.Cancel();

        Page.Close();
    }
}
