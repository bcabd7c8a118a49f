/*
 * Debug page with a pale green background and two handlers. One handler creates a capability-data
 * object and an adjustment-parameters object, gives both of them to WB and ColorMode, and then
 * asks the iOS app delegate to rebuild its menu. The other handler builds a PaletteDialog2, adds
 * its panels, gives it capability data with process mode 0x0003, and brings it to the front.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.UiParts;
using System;
using UIKit;

namespace LanveNor.Ui.Forms;

public partial class Z_DebugPage : ContentPage
{
    public Z_DebugPage()
    {
        InitializeComponent();


        this.BackgroundColor = Colors.PaleGreen;

    }


    // Init
    private void Initialize()
    {

        // Each click creates new objects, and the same pair is assigned to both WB and ColorMode.
        ClassDllCapabilityData classDllCapabilityData = new ClassDllCapabilityData();
        WB.CapabilityData = classDllCapabilityData;
        ColorMode.CapabilityData = classDllCapabilityData;

        ClassAdjustmentParameters classAdjustmentParameters = new();
        classAdjustmentParameters.ulFieldPresents1Org = 1;
        WB.AdjustParams = classAdjustmentParameters;
        ColorMode.AdjustParams = classAdjustmentParameters;
    }

    private void Button_Clicked(object sender, EventArgs e)
    {
        Initialize();

        // The as-cast yields null if the shared delegate is not an AppDelegate, and RebuildMenu is
        // called without a check.
        AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
        appDelegate.RebuildMenu();
    }

    private void OpenButtonClicked(object sender, EventArgs e)
    {
        {
            PaletteDialog2 window = new PaletteDialog2();
            // Each step has its own try block, so a failure only prints its message to the
            // console, and the later steps still run.
            try
            {
                window.AddPanels();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            ClassDllCapabilityData obj6 = new ClassDllCapabilityData();
            obj6.usProcessMode = 0x0003;
            try
            {
                window.CapabilityData = obj6;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            try
            {
                window.Window_OrderFront(null);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }


}
