/*
 * ContentView base class that exposes a settable AbsoluteLayout property, AbsLayout, and a
 * parameterless StringLocalize method.
 */
using Microsoft.Maui.Controls;

namespace LanveNor.Ui
{
    public class CtmDialogPanelBase : ContentView
    {
		public AbsoluteLayout AbsLayout { get; set; }

        public CtmDialogPanelBase ()
        {
        }

        public void StringLocalize ( )
        {
        }
    }
}
