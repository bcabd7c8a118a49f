/*
 * Page that shows the license text with an OK button and a copy button, and copies the text to the
 * clipboard. The constructor stores the page in the static Instance, so the most recently
 * constructed dialog is the one reachable there. It also points the file manager's focus window at
 * the main page. Captions, colours and layout bounds are applied from OnHandlerChanged, not in the
 * constructor.
 */
using Foundation;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using System;
using System.Threading.Tasks;
using UIKit;

namespace LanveNor.Ui.Forms;

public partial class LicenseAgreementDialog : ContentPage
{
    static public LicenseAgreementDialog Instance;

    //ライセンス情報用のクリップボード
    private UIPasteboard pasteboardReadingText {set; get;}

    /// <summary>
    /// コンストラクター
    /// </summary>
    public LicenseAgreementDialog()
    {
        Instance = this;

        InitializeComponent();

        // もし最後にフォーカスしていたのが「license Agreement Dialog」だったら、
        // あれこれ操作しているとManager側でグレーアウトしてしまうため
        // 確認ダイアログや選択ダイアログが出るような操作の前にフォーカスを戻すようにする
        Manager.FileIOManager.FileIOManager.focusWindow = MainPage.Instance;
    }

    public void OnHandlerChanged(object sender, EventArgs e)
    {
        LicenseAgreementDialogRead();
    }

    public void AwakeFromNib()
    {
    }

    protected void Dispose(bool disposing)
    {
    }

    /// <summary>
    /// [OK]ボタン押下時
    /// </summary>
    public void dialogOk(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// [キャンセル]ボタン押下時
    /// </summary>
    public void dialogCancel(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// The license text is read from InnerTextView and written back unchanged after the layout
    /// changes. With PositionProportional, the (1, 0) position puts the 645 by 501 text view at the
    /// right edge and the top; the caution label gets bounds (1, 1, 646, 20).
    /// </summary>
    private void LicenseAgreementDialogRead()
    {
        AbsLayout.ForceLayout();

        // OKボタン
        BtnOK.setCaption(UiMessageDef.BUTTON_CAPTION_OK);
        BtnOK.setBackgroundColor();

        // ライセンス文のコピーボタン
        BtnLicenseCopy.setCaption(UiMessageDef.BUTTON_CAPTION_COPY);
        BtnLicenseCopy.setBackgroundColor();
        BtnLicenseCopy.setTextColor(ConstantsDef.SystemColor.LabelText);

        // ライセンス文を入手する
        var str = InnerTextView.Text;

        TextViewLicense.BackgroundColor = Colors.Transparent;
        AbsoluteLayout.SetLayoutBounds(TextViewLicense, new Rect(1, 0, 645, 501));
        AbsoluteLayout.SetLayoutFlags(TextViewLicense, AbsoluteLayoutFlags.PositionProportional);

        LabelCaution.setCaption(UiMessageDef.ABOUT_BRIREREL_AGREEMENT_CAUTION);
        AbsoluteLayout.SetLayoutBounds(LabelCaution, new Rect(1, 1, 646, 20));

        // 表示するライセンス文
        InnerTextView.Text = str;
        InnerTextView.TextColor = ConstantsDef.SystemColor.Label;
        InnerTextView.BackgroundColor = Colors.Transparent;
    }

    /// <summary>
    /// ライセンス情報をコピーボタン
    /// </summary>
    public async Task classCopyClickedAsync()
    {
        try
        {
            // Any exception from the clipboard write is caught and ignored, so a failed copy shows
            // nothing to the user.
            await Clipboard.Default.SetTextAsync(InnerTextView.Text);

        }
        catch (Exception ex)
        {
            // Possible that device doesn't support clipboard
        }

    }
}
