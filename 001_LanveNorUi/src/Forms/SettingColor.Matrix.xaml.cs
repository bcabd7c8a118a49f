/*
 * One page of the batch setting dialog, used for color matrix settings. When its handler is
 * attached it runs the base AwakeFromNib and flags the page, its matrix selector and btnColor as
 * being in color-matrix mode. The close handlers color the panel from a preference color or from
 * MainWindow.SetMatrixPageOkVisible. SetUpdateAdjust reports the nine DCP color matrix parameters
 * only while the tone curve panel is hidden. Dispose detaches and disposes each child palette
 * panel before the base cleanup.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Common;
using LanveNor.Ui.View;
using Manager = LanveNor.Ui.Manager.ProcessedSettingManager;

namespace LanveNor.Ui.Forms;

public partial class SettingColor : BatchSettingViewBase
{
    /// <summary>create SettingColor on  OtherDialog/BatchSettingDialog</summary>
    public SettingColor()
    {
        InitializeComponent();
    }
    private void allCheckOn()
    {
        // panel15 turns red when MainWindow.SetMatrixPageOkVisible is true and gray otherwise.
        // Hiding the tone curve panel makes SetUpdateAdjust report the matrix parameters.
        panel15.BackgroundColor = MainWindow.SetMatrixPageOkVisible ? Colors.Red : Colors.Gray;
        panelToneCurve.IsVisible = false;
    }

    protected void HandleCloseActivatedON(object sender, System.EventArgs e)
    {
        // Loads the first entry of mgParameter into the panel; the small preview is redrawn only
        // while the tone curve panel is hidden.
        panel.BackgroundColor = UWP.Types.GetColor(PreferenceManager_MAUI.ctmPrefColors.mgPanelMarkOnColor);
        panel.SetInformation(mgParameter[0]);

        if (panelToneCurve.IsVisible == false)
            MainWindow.SmallPicturebox.Invalidate();
    }

    protected void HandleCloseActivatedOFF(object sender, System.EventArgs e)
    {
        panel.BackgroundColor = MainWindow.SetMatrixPageOkVisible == true ? Colors.Red : Colors.Gray;
    }

    private void OnHandlerChanged(object sender, EventArgs evt)
    {
        base.AwakeFromNib();

        // Page
        Page.IsSelectMatrix = true;
        Page.CmbSelectMatrixP.IsSelectMatrix = true;

        btnColor.IsSelectMatrixColor = true;
    }
    public override void AwakeFromNib()
    {
        base.AwakeFromNib();
    }

    /// <summary>
    /// Null controls are skipped; a control still in AbsLayout is removed from it before being
    /// disposed.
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
    /// Each listed palette panel and button is detached and disposed before base.Dispose runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            removeAndDispose(panel1);
            removeAndDispose(panel2);
            removeAndDispose(panel3);
            removeAndDispose(panel10);
            removeAndDispose(panel4);
            removeAndDispose(panel5);
            removeAndDispose(btnMono);
            removeAndDispose(panel8);
            removeAndDispose(panel9);
            removeAndDispose(panelAspect);
            removeAndDispose(panel11);
            removeAndDispose(btnON);
            removeAndDispose(btnCancel);
            removeAndDispose(panel7);
            removeAndDispose(btnColor);
            removeAndDispose(panel6);
            removeAndDispose(matrixIf1);
            removeAndDispose(matrixIf0);
            removeAndDispose(matrixIf);
            removeAndDispose(sppaTitle);
            removeAndDispose(sppaSelector);
            removeAndDispose(btnOk);
            removeAndDispose(btnOFF);
            removeAndDispose(panelToneCurve);
            removeAndDispose(matrixIf2);
            removeAndDispose(panel12);
            removeAndDispose(panel13);
            removeAndDispose(panel15);
            removeAndDispose(panel14);
        }

        base.Dispose(true);
    }

    /// <summary>
    /// When the tone curve panel is hidden, appends matrix parameter 1 and 21–28 without checking
    /// for entries already present; otherwise updataAdjust is left unchanged. Inside this block the
    /// local list declared below hides the panelToneCurve field.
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
