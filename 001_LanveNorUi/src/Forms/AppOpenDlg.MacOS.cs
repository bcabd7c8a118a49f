/*
 * Bridges a UIKit document picker to an awaitable task. Whichever callback fires completes the
 * TaskCompletionSource the caller awaits: with the picked file's path, or with an empty string on
 * cancel.
 */
using System.Linq;

using UIKit;
using Foundation;

namespace LanveNor.Ui.Forms
{
    public class AppOpenDelegate : UIDocumentPickerDelegate
    {
        private System.Threading.Tasks.TaskCompletionSource<string> text;

        public AppOpenDelegate(System.Threading.Tasks.TaskCompletionSource<string> arg)
        {
            text = arg;
        }

        public override void DidPickDocument(UIDocumentPickerViewController controller, NSUrl url)
        {
            text.SetResult(url.Path);
        }

        public override void DidPickDocument(UIDocumentPickerViewController controller, NSUrl[] urls)
        {
            // With several URLs, only the first one's path is reported.
            text.SetResult(urls.First().Path);
        }

        public override void WasCancelled(UIDocumentPickerViewController controller)
        {
            text.SetResult(string.Empty);
        }
    }
}
