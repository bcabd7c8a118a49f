/*
 * Document-picker delegate that writes the chosen file's path straight into a UIKit text field. On
 * cancel it puts back the text the field held when the delegate was created.
 */
using System.Linq;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Handlers;


using UIKit;
using Foundation;
using CoreGraphics;

using LanveNor.Manager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;

using LanveNor.Ui.Resource;

namespace LanveNor.Ui.Forms
{
    public class FileOpenDelegate : UIDocumentPickerDelegate
    {
        private UITextField textField;
        private string orgPath;

        public FileOpenDelegate(UITextField arg)
        {
            this.textField = arg;
            // The text is captured here rather than at cancel time, so a cancel restores whatever
            // the field showed before the picker opened.
            orgPath = arg.Text;
        }

        public override void DidPickDocument(UIDocumentPickerViewController controller, NSUrl url)
        {
            this.textField.Text = url.Path;
        }

        public override void DidPickDocument(UIDocumentPickerViewController controller, NSUrl[] urls)
        {
            this.textField.Text = urls.First().Path;
        }

        public override void WasCancelled(UIDocumentPickerViewController controller)
        {
            this.textField.Text = orgPath;
        }
    }
}
