/*
 * Mono variant of TotalAdjustCtrl that pushes capability data into each palette and switches the
 * picker mode on the selected palette only. The picker, mode and reset actions each clear bHuman
 * before acting.
 */
using System;
using CoreGraphics;
using Microsoft.Maui.Controls;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;

using UIKit;
namespace LanveNor.Ui.Control;

public class MonoTotalAdjustCtrl : TotalAdjustCtrl
{
    public MonoTotalAdjustCtrl() : base()
    {
        Initialize();
    }

    void Initialize()
    {
    }

    public override void CapabilityData(ClassDllCapabilityData value)
    {
        dllCapabilityData = value;

        if (idDortanexPalette != null)
        {
            foreach (var ctrl in idDortanexPalette)
                ctrl.CapabilityData(dllCapabilityData);
        }
    }

    /// <summary>
    /// Sets the mode only on the selected palette; selectIndex must be a valid index into
    /// idDortanexPalette.
    /// </summary>
    public override void UpdatedPickerMode(E_SELF_ADJ newMode)
    {
        bHuman = false;

        pickerMode = newMode;
        idDortanexPalette[selectIndex].UpdatePickerMode(newMode);
    }

    protected override void HandlePickerActivated(Object sender, EventArgs e)
    {
        bHuman = false;
        // Toggles the mode: AVE becomes PEAK, and any other mode becomes AVE.
        UpdatedPickerMode(pickerMode == E_SELF_ADJ.E_SELF_ADJ_AVE ? E_SELF_ADJ.E_SELF_ADJ_PEAK : E_SELF_ADJ.E_SELF_ADJ_AVE);
    }

    protected override void HandleResetActivated(Object sender, EventArgs e)
    {
        bHuman = false;
        base.HandleResetActivated(sender, e);
    }
}
