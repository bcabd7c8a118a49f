/*
 * MAUI handler linking the IMyBox virtual view to a MyView platform view. Its overrides only call
 * the base. The constructor passes a property mapper built on ViewMapper and an empty command
 * mapper built on ViewCommandMapper.
 */
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Handlers;        
using LanveNor.Ui.AdustPalette;

namespace LanveNor.Ui.Control;

public partial class MyBoxHandler : ViewHandler<IMyBox, MyView>
{
    public override void SetVirtualView(IView view)
    {
        base.SetVirtualView(view);
    }

    protected override void ConnectHandler(MyView platformView)
    {
        base.ConnectHandler(platformView);
    }

    protected override void DisconnectHandler(MyView platformView)
    {
        base.DisconnectHandler(platformView);
    }
}

public partial class MyBoxHandler : ViewHandler<IMyBox, MyView>
{
    /// <summary>
    /// Keys come from nameof, so each entry follows a rename of its IMyBox member, and a change to
    /// that property runs the paired Map method.
    /// </summary>
    public static PropertyMapper<IMyBox, MyBoxHandler> PropertyMapper = new(ViewMapper)
    {
        [nameof(IMyBox.AbsLayout)] = MapAbsLayout,
        [nameof(IMyBox.HandlerBox)] = MapHandlerBox,
        [nameof(IMyBox.btnReset)] = MapbtnReset,
        [nameof(IMyBox.lblCMY)] = MaplblCMY,
        [nameof(IMyBox.sliderTorning)] = MapsliderTorning,
    };

    public static CommandMapper<IAdjustModeImpl, MyBoxHandler> CommandMapper = new(ViewCommandMapper)
    {
    };

    public MyBoxHandler() : base(PropertyMapper, CommandMapper)
    {
    }
}
