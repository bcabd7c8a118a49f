using Foundation;

namespace LanveNor.Ui.Control
{
    [Register ("HistogramCtrlController")]
    partial class HistogramCtrlController
    {
        [Outlet]
        AppKit.NSButton ckBoxWarning { get; set; }

        [Outlet]
        CtmDropDownlist dropDownListColor { get; set; }

        [Outlet]
        AppKit.NSView histgramGraphView { get; set; }

        [Outlet]
        AppKit.NSView textStepperBlue { get; set; }

        [Outlet]
        AppKit.NSView textStepperRed { get; set; }

        void ReleaseDesignerOutlets ()
        {
            if (ckBoxWarning != null) {
                ckBoxWarning.Dispose ();
                ckBoxWarning = null;
            }

            if (dropDownListColor != null) {
                dropDownListColor.Dispose ();
                dropDownListColor = null;
            }

            if (histgramGraphView != null) {
                histgramGraphView.Dispose ();
                histgramGraphView = null;
            }

            if (textStepperBlue != null) {
                textStepperBlue.Dispose ();
                textStepperBlue = null;
            }

            if (textStepperRed != null) {
                textStepperRed.Dispose ();
                textStepperRed = null;
            }
        }
    }
}
