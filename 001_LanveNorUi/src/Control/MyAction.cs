/*
 * A Core Animation action whose RunAction override runs no code.
 */
using CoreAnimation;
using Foundation;
using ObjCRuntime;

namespace LanveNor.Ui.Control;   

public class MyAction : CAAction
{
    public override void RunAction(string eventKey, NSObject obj, NSDictionary arguments)
    {
    }
}
