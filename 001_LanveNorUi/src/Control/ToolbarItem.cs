using System;

using Foundation;
using AppKit;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// Toolbar item that holds a validation delegate given at construction.
    /// </summary>
    public class ToolbarItem : NSToolbarItem
    {
        #region Properties declare section
        /// <summary>
        /// Stored only; the Validate override shown here does not call it.
        /// </summary>
        internal IToolbarItemValidation itemDelegate { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="LanveNor.Ui.Control.ToolbarItem"/> class.
        /// </summary>
        /// <param name="itemIdentifier">Item identifier.</param>
        /// <param name="delegateTarget">Delegate target.</param>
        public ToolbarItem(string itemIdentifier, IToolbarItemValidation delegateTarget) : base(itemIdentifier)
        {
            this.itemDelegate = delegateTarget;
        }
        #endregion

        #region Override methods
        /// <summary>
        /// Validate this instance.
        /// </summary>
        public override void Validate()
        {
            base.Validate();
        }
        #endregion
    }
}
