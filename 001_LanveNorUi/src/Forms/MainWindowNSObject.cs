/*
 * Holds a reference to its main window and turns method names into Objective-C selectors on
 * request; GetSelector builds a new Selector on each call.
 */
using Drawing = System.Drawing;

using LanveNor.Common;
using LanveNor.ImageEdit;
using LanveNor.Manager;
using LanveNor.Ui;
using LanveNor.Ui.Control;
using LanveNor.Ui.Control.FireSkia;
using LanveNor.Ui.Forms;

using Foundation;
using ObjCRuntime;
using CoreGraphics;

namespace LanveNor.Ui.Forms
{
    public class MainWindowNSObject : NSObject
    {
        MainWindow m_main;

        public MainWindowNSObject(MainWindow parent)
        {
            m_main = parent;
        }
        public Selector GetSelector(string name)
        {
            return new Selector(name);
        }
    }
}
