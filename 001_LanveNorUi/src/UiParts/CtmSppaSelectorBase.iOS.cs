/*
 * Base for the SPPA selectors: each setter is virtual or calls the virtual updateSize hook, so
 * subclasses supply the behaviour, and here they do nothing.
 */
using System;
using CV = LanveNor.Ui.Common;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;

namespace LanveNor.Ui.UiParts;

public partial class CtmSppaSelectorBase : ContentView
{
    public CtmSppaSelectorBase()
    {
    }

    private void Initialize()
    {
    }

    public CV.ECharIconSize IconSize
	{
        set
        {
            // The assigned icon size is not stored; only the updateSize override runs.
            updateSize();
        }
    }

    public new virtual Boolean Enabled
    {
        set
        {
        }
    }

    public virtual Boolean Hidden
    {
        set
        {
        }
    }

    public virtual Int32 SelectedIndex
    {
        set
        {
        }
    }

    protected virtual void updateSize()
	{
	}
}
