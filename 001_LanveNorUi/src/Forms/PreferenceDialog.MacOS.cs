/*
 * Objective-C target object that exports the matrixSelectionChanged: selector, so a native
 * control's action can reach PreferenceDialog. Each call is forwarded to the parent's
 * MatrixSelectionChanged.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Handlers;


using UIKit;
using Foundation;
using CoreGraphics;

using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;

using LanveNor.Ui.Resource;

namespace LanveNor.Ui.Forms
{
    public class PreferenceDialogNSObject : NSObject
    {
        PreferenceDialog m_parent;

        public PreferenceDialogNSObject(PreferenceDialog parent)
        {
            m_parent = parent;
        }

        /// <summary>
        /// The selector string is what native code calls; renaming the C# method does not change
        /// it.
        /// </summary>
        [Export("matrixSelectionChanged:")]
        void MatrixSelectionChanged(NSObject sender)
        {
            m_parent.MatrixSelectionChanged();
        }
    }
}
