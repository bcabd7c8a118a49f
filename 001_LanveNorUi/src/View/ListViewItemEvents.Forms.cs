using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.View
{
    // Event data and handlers of the Windows Forms CtmListView (the iPad ones are in
    // ListViewItemEvents.cs).

    //----------------------------------------------------------------------------
    public class ItemClickEventArgs : EventArgs
    {
        public CtmListViewItem Item { get; private set; }
        public Point Location { get; private set; }
        public int X { get { return this.Location.X; } }
        public int Y { get { return this.Location.Y; } }
        public MouseButtons Buttons { get; private set; }

        public ItemClickEventArgs(CtmListViewItem item, Point location, MouseButtons buttons)
        {
            this.Item = item;
            this.Location = location;
            this.Buttons = buttons;
        }
    }

    //----------------------------------------------------------------------------
    public class ItemEventArgs : EventArgs
    {
        public CtmListViewItem Item { get; private set; }

        public ItemEventArgs(CtmListViewItem item)
        {
            this.Item = item;
        }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public delegate void ItemDoubleClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>
    /// A click on the check box of an item (the X3I frame list).
    /// </summary>
    public delegate void ItemCheckBoxClickEventHandler(object sender, ItemEventArgs e);

    /// <summary>
    /// A click on the colour label box of an item.
    /// </summary>
    public delegate void ItemLabelClickEventHandler(object sender, ItemEventArgs e);

    /// <summary>
    /// A click on the rating stars of an item.
    /// </summary>
    public delegate void ItemRateClickEventHandler(object sender, ItemEventArgs e);
}
