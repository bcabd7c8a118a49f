/*
 * One page of the batch setting dialog, used for monochrome matrix settings. When its handler is
 * attached it runs the base AwakeFromNib and marks the page, its matrix selector and btnMono for
 * monochrome-matrix mode. The close handlers recolor the panel, and SetUpdateAdjust adds the nine
 * DCP color matrix parameters only while the tone curve panel is hidden. Dispose removes and
 * disposes the child palette panels before the base cleanup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Common;
using System;
using System.Collections.Generic;

namespace LanveNor.Ui.Forms;

public partial class SettingMono : BatchSettingViewBase
{
    /// <summary>
    /// create SettingMono on OtherDialog/BatchSettingDialog
    /// </summary>

    public SettingMono()
    {
        InitializeComponent();
    }
    private void allCheckOn()
    {
        // panel11 turns red when MainWindow.SetMatrixPageOkVisible is true and gray otherwise;
        // hiding the tone curve panel lets SetUpdateAdjust report the matrix parameters.
        panel11.BackgroundColor = MainWindow.SetMatrixPageOkVisible == true ? Colors.Red : Colors.Gray;
        panelToneCurve.IsVisible = false;
    }

    protected void HandleCloseActivatedON(System.Object sender, System.EventArgs e)
    {
        panel.BackgroundColor = UWP.Types.GetColor(PreferenceManager_MAUI.ctmPrefColors.mgPanelMarkOnColor);
        // Loads the first entry of mgParameter into the panel, then redraws the small preview only
        // while the tone curve panel is hidden.
        panel.SetInformation(mgParameter[0]);

        if (panelToneCurve.IsVisible == false)
            MainWindow.SmallPicturebox.Invalidate();
    }

    protected void HandleCloseActivatedOFF(System.Object sender, System.EventArgs e)
    {
        panel.BackgroundColor = MainWindow.SetMatrixPageOkVisible == true ? Colors.Red : Colors.Gray;
    }

    private void OnHandlerChanged(object sender, EventArgs evt)
    {
        base.AwakeFromNib();

        // Page
        Page.IsSelectMatrix = true;
        Page.CmbSelectMatrixP.IsSelectMatrix = true;

        // Unlike the color page, this flags btnMono rather than btnColor.
        btnMono.IsSelectMatrixMono = true;
    }
    public override void AwakeFromNib()
    {
        base.AwakeFromNib();
    }

    /// <summary>
    /// Skips null controls and detaches a control from AbsLayout, if it is still there, before
    /// disposing it.
    /// </summary>
    private void removeAndDispose(CtmPalettePanel controller)
    {
        if (controller != null)
        {
            if (AbsLayout.Children.Contains(controller))
                AbsLayout.Remove(controller);

            controller.Dispose();
        }
    }

    /// <summary>
    /// Each listed panel and button goes through removeAndDispose before base.Dispose runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            removeAndDispose(panel4);
            removeAndDispose(panel5);
            removeAndDispose(panelAspect);
            removeAndDispose(btnColor);
            removeAndDispose(sppaTitle);
            removeAndDispose(panel6);
            removeAndDispose(panel11);
            removeAndDispose(panel12);
            removeAndDispose(panel10);
            removeAndDispose(panel9);
            removeAndDispose(btnON);
            removeAndDispose(panel7);
            removeAndDispose(panel3);
            removeAndDispose(panel2);
            removeAndDispose(btnMono);
            removeAndDispose(panel1);
            removeAndDispose(panelToneCurve);
            removeAndDispose(btnCancel);
            removeAndDispose(btnOFF);
            removeAndDispose(btnOk);
            removeAndDispose(panel8);
            removeAndDispose(matrixIf0);
            removeAndDispose(matrixIf1);
            removeAndDispose(matrixIf2);
            removeAndDispose(sppaSelector);
            removeAndDispose(matrixIf);
        }

        base.Dispose(true);
    }

    /// <summary>
    /// Adds the same nine color matrix parameters as the color page, only while the tone curve
    /// panel is hidden. AddRange appends, so a second call adds them again.
    /// </summary>
    public override void SetUpdateAdjust(ref List<EAdjustmentParameters> updataAdjust)
    {
        if (panelToneCurve.IsVisible == false)
        {
            var panelToneCurve = new List<EAdjustmentParameters>
            {
                EAdjustmentParameters.eDcpRelatedAdjustmentColorMatrix1,
                EAdjustmentParameters.eDcpRelatedAdjustmentColorMatrix21,
                EAdjustmentParameters.eDcpRelatedAdjustmentColorMatrix22,
                EAdjustmentParameters.eDcpRelatedAdjustmentColorMatrix23,
                EAdjustmentParameters.eDcpRelatedAdjustmentColorMatrix24,
                EAdjustmentParameters.eDcpRelatedAdjustmentColorMatrix25,
                EAdjustmentParameters.eDcpRelatedAdjustmentColorMatrix26,
                EAdjustmentParameters.eDcpRelatedAdjustmentColorMatrix27,
                EAdjustmentParameters.eDcpRelatedAdjustmentColorMatrix28
            };
            updataAdjust.AddRange(panelToneCurve);
        }
    }
}
