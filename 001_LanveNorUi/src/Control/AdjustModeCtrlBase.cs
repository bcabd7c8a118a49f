/*
 * Base content view for adjust-mode panels, which wires save and delete buttons to handlers acting
 * on the palette selected through NSUtility.id_Parent. Each handler first checks the bInitialized
 * flag and the parent, and shows a localized notice and stops if either is missing. Otherwise it
 * asks the parent to save or delete the palette at the parent's SelectIndex and shows a localized
 * alert on failure. Subclasses call InitializeButtons from their AwakeFromNib, then the base
 * AwakeFromNib, and may override the custom-name and dispose hooks.
 */
using System;
using Foundation;
using Microsoft.Maui.Controls;
using PreferenceApp;
using LanveNor.Common;
using LanveNor.Common.DortanexBasic;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using UIKit;

namespace LanveNor.Ui.Control;

public partial class AdjustModeCtrlBase : ContentView
{
    /// <summary>
    /// Write-only; until it is set to true, both button handlers refuse to act and show the notice
    /// alert instead.
    /// </summary>
    public bool bInitialized { set { isInitialized = value; } }

    public EPaletteProcessMode ProcessMode
    {
        set { eProcessMode = value; }
    }

    public AdjustModeCtrlBase()
    {
        Initialize();
    }

    void Initialize()
    {
        bIsInitializing = true;
        // ~None complements the zero flag value, so every autoresizing flag bit is set on LAYOUT.
        LAYOUT.AutoResizingMask = ~UIViewAutoresizing.None;
    }

    public virtual void AwakeFromNib()
    {
        didAwakeFromNib = true;
    }

    protected virtual void Dispose(bool disposing)
    {
    }

    /// <summary>
    /// Each call adds another subscription, so calling it twice for the same buttons runs each
    /// handler twice per activation.
    /// </summary>
    protected void InitializeButtons(CtmButton btnSave, CtmButton btnDelete)
    {
        btnSave.Activated += HandleActivatedSave;
        btnDelete.Activated += HandleActivatedDelete;
    }

    async void HandleActivatedSave(Object sender, EventArgs e)
    {
        if (!isInitialized || NSUtility.id_Parent == null)
        {
            await Application.Current.MainPage.DisplayAlert(
                string.Format(NSBundle.MainBundle.LocalizedString("dialog_notice_pick_title", "Message")),
                NSBundle.MainBundle.LocalizedString(
                    "dialog_notice_catch_invalid_operation_0_msg", "Message"),
                NSBundle.MainBundle.LocalizedString("common_OK", "Message"));

            return;
        }

        // A true result from the parent ends quietly; false shows an alert whose title has %@
        // replaced by the file index at SelectIndex padded to two digits, e.g. 7 becomes 07 while
        // 123 stays 123.
        if (NSUtility.id_Parent.SaveAdjustParamEntity(idDortanexPalette[NSUtility.id_Parent.SelectIndex]))
            return;

        await Application.Current.MainPage.DisplayAlert(
            NSBundle.MainBundle.LocalizedString("common_NG_Alert_title", "Message").Replace(@"%@", string.Format("{0:00}", NSUtility.id_AllFileIdx[NSUtility.id_Parent.SelectIndex])),
            NSBundle.MainBundle.LocalizedString("dialog_notice_password_protection_msg", "Message"),
            NSBundle.MainBundle.LocalizedString("common_OK", "Message"));
    }

    async void HandleActivatedDelete(Object sender, EventArgs e)
    {
        if (!isInitialized || NSUtility.id_Parent == null)
        {
            await Application.Current.MainPage.DisplayAlert(
                string.Format(NSBundle.MainBundle.LocalizedString("dialog_notice_pick_title", "Message")),
                NSBundle.MainBundle.LocalizedString(
                    "dialog_notice_catch_invalid_operation_0_msg", "Message"),
                NSBundle.MainBundle.LocalizedString("common_OK", "Message"));

            return;
        }

        SAVE_RET_ENTITY ret = NSUtility.id_Parent.DeleteAdjustParamEntity(idDortanexPalette[NSUtility.id_Parent.SelectIndex]);

        // Only the NG result raises an alert; every other result ends without feedback.
        if (ret == SAVE_RET_ENTITY.NG)
        {
            await Application.Current.MainPage.DisplayAlert(
                NSBundle.MainBundle.LocalizedString("common_NG_Alert_title", "Message")
                    .Replace(@"%@", string.Format("{0:00}", NSUtility.id_AllFileIdx[NSUtility.id_Parent.SelectIndex])),
                NSBundle.MainBundle.LocalizedString(
                    "dialog_notice_password_protection_msg", "Message"),
                NSBundle.MainBundle.LocalizedString("common_OK", "Message"));
        }
    }

    protected virtual void HandleCustomNameEdited(CustomNameEditEventArgs e)
    {
    }
}
