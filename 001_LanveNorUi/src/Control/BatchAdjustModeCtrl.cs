/*
 * Batch variant of the adjust-mode panel, built from compiled XAML. AwakeFromNib disables and
 * shows the save and delete buttons, wires them through the base handlers and shows the
 * custom-name box. Capability data is stored and pushed into every palette, and list and
 * custom-name changes are relayed to listeners through LstChanged and CustomNameEdited.
 */
using System;
using System.Collections.Generic;
using CoreGraphics;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using PreferenceApp;
using LanveNor.Common;
using LanveNor.Common.DortanexBasic;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using LanveNor.Ui.PaletteDialog;
using UIKit;
using static LanveNor.PaletteRelatedDialog.Source.Ui.Control.CtmSingleAdjustModeCtrl;


namespace LanveNor.Ui.Control;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BatchAdjustModeCtrl : AdjustModeCtrlBase
{
    internal event CustomNameEditEventHandler CustomNameEdited;
    internal event EventHandler LstChanged;
                                                
    public BatchAdjustModeCtrl()
    {
        this.InitializeComponent();

        // didLoad is set once AbsLayout's handler changes and is not reset here.
        this.AbsLayout.HandlerChanged += OnHandlerChanged;
    }

    void OnHandlerChanged(Object sender, EventArgs evt)
    {
        didLoad = true;
    }

    public override void AwakeFromNib()
    {
        // Widget [OutcomeSave]
        btnSave.Enabled = false;

        // Widget [OutcomeDelete]
        btnDelete.Enabled = false;
        InitializeButtons(btnSave, btnDelete);

        btnSave.Hidden = false;
        btnDelete.Hidden = false;
        cbxCustomName.Hidden = false;
        // The base call comes last, so didAwakeFromNib turns true only after the buttons are
        // configured.
        base.AwakeFromNib();
    }

    protected override void Dispose(Boolean disposing)
    {
        base.Dispose(disposing);
    }

    public void CapabilityData(ClassDllCapabilityData value)
    {
        dllCapabilityData = value;

        // With no palettes yet, the data is only stored and reaches them on a later call.
        if (idDortanexPalette != null)
        {
            foreach (var ctrl in idDortanexPalette)
                ctrl.CapabilityData(dllCapabilityData);
        }
    }

    protected override void HandleCustomNameEdited(CustomNameEditEventArgs e)
    {
        if (CustomNameEdited != null)
            this.CustomNameEdited(this, e);
    }

    void HandleSelectionChanged(Object sender, EventArgs e)
    {
        // The base constructor sets bIsInitializing to true; while it stays true, selection
        // changes are dropped instead of forwarded.
        if (bIsInitializing)
            return;

        LstChanged?.Invoke(sender, e);
    }

    public void InitializeNameList(List<String> nameList)
    {
    }

    public String SelectName
    {
        set { this.cbxCustomName.StringValue = value; }
    }
}
