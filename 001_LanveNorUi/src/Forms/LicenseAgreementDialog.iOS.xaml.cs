/*
 * Page that shows the EULA text read from a file and lets the user copy it. When the handler is
 * attached, the file is loaded into InnerTextView, and the copy button writes that text to the
 * general pasteboard.
 */
using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;

using UIKit;

using LanveNor.Manager.ApplicationManager;
using LanveNor.Ui.View;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{

    /// <summary>
    /// LanveNor.Ui.Forms.LicenseAgreementDialog.
    /// </summary>
    public partial class LicenseAgreementDialog : ContentPage
	{
        /// <summary>
        /// Setter-only: assigning a pasteboard writes the current InnerTextView text to it instead
        /// of storing anything.
        /// </summary>
        private UIPasteboard pasteboardReadingText
        {
            set
            {
                value.String = InnerTextView.Text;
            }
        }

        /// <summary>
        /// Initializes a new instance of the 	<see cref="LanveNor.Ui.Forms.LicenseAgreementDialog"/> class.
        /// </summary>
        public LicenseAgreementDialog()
        {
            InitializeComponent();
            BtnLicenseCopy.Clicked += (sender, e) => pasteboardReadingText = UIPasteboard.General;
            this.HandlerChanged += OnHandlerChanged;
        }

        public void OnHandlerChanged(System.Object sender, EventArgs e)
        {
            LicenseAgreementDialogRead();
        }
        public void AwakeFromNib()
        {
        }

        protected void Dispose(bool disposing)
        {
        }

        //response
        public void dialogOk(object sender, EventArgs e)
        {
        }

        public void dialogCancel(object sender, EventArgs e)
        {
        }

        private async void LicenseAgreementDialogRead()
        {
            // Both views are cleared first, so a missing file leaves them empty.
            TextViewLicense.Text = "";
            InnerTextView.Text = "";

            //ファイルの存在チェック
            if (DortanexPath.GetInstance().is_file(DortanexPath.GetInstance().GetEULAFilePath()) == false)
            {
                return;
            }

            //"\r\n" が Enterに変換されない対応
            string build = "";
            // Lines are decoded as Shift_JIS and each one, the last included, gets
            // Environment.NewLine; "a" and "b" become a, newline, b, newline.
            foreach (string line in File.ReadLines(DortanexPath.GetInstance().GetEULAFilePath(), System.Text.Encoding.GetEncoding("Shift_JIS")))
            {
                build += line + System.Environment.NewLine;
            }
            InnerTextView.Text = build;

            await Task.Delay(1);

        }
	}
}
