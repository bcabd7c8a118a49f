/*
 * Base selector whose setters record their value in the values table under a field name. Hidden is
 * the exception: it shows the view when false and hides it when true, writing IsVisible only when
 * it differs. updateSize is empty here and may be overridden.
 */
using Microsoft.Maui.Controls;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.UiParts;

public partial class CtmSppaSelectorBase : ContentView
{
    #region Initialize

    public CtmSppaSelectorBase()
    {
    }

    void Initialize()
    {
    }
    #endregion

    #region S1C_PhotoPro
    #region Properties
    public ECharIconSize IconSize { set => values[nameof(_charIconSize)] = value; }
    public virtual bool Enabled { set => values[nameof(_enabled)] = value; }
    public virtual bool Hidden
    {
        set
        {
            var result = !value;

            if (result != IsVisible)
                this.IsVisible = result;

        }
    }
    public virtual int SelectedIndex { set => values[nameof(_SelectedIndex)] = value; }
    #endregion
    #endregion

    protected virtual void updateSize() { }
}
