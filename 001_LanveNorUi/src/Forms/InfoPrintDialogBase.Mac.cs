/*
 * Backs a modal page for print font settings: the constructor pushes a font, a colour and bold,
 * italic, strike-out and underline flags into the page's controls through write-only properties.
 * Each setter updates one control's title, background colour or selected state. The font button
 * opens a system font picker presented over this page, and the OK and Cancel handlers both just
 * dismiss the page, so nothing here reads the settings back.
 */
using System;
using System.Xml.Serialization;

using CoreGraphics;
using Foundation;
using UIKit;
using System.Runtime.CompilerServices;
using ObjCRuntime;

namespace LanveNor.Ui.Forms
{
    public class InfoPrintDialogBase : CtmPage4Modal
    {
        //---- public 処理 : ここから ----
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InfoPrintDialogBase(UIFont font, UIColor attributeColor, bool attrIsBold, bool attrIsItaric, int attrStrokeOut, int attrUnderLinePtn)
        {
            // The title is built as family name, colon and point size, so a 12-point Helvetica
            // shows "Helvetica: 12". A null font throws here before any property is set.
            this.s_fontButton.SetTitle(font.FamilyName + ": " + font.PointSize, UIControlState.Normal);

            this.PrintFont = font;
            this.AttributeColor = attributeColor;
            this.AttrIsBold = attrIsBold;
            this.AttrIsItaric = attrIsItaric;
            this.AttrStrokeOut = attrStrokeOut;
            this.AttrUnderLinePtn = attrUnderLinePtn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClickFontButton()
        {
            // Any failure while creating or presenting the picker is swallowed, leaving the page
            // as it was.
            try
            {
                UIFontPickerViewController ctrl = new UIFontPickerViewController();
                // Modal presentation stops the user from swiping the picker away, and its delegate
                // is given this page.
                ctrl.ModalInPresentation = true;
                ctrl.Delegate = new MyUIFontPickerViewControllerDelegate(this);

                this.PresentViewController(ctrl, true, null);
            }
            catch (Exception)
            {
                // NOP
            }
        }
        //---- public 処理 : ここまで ----


        //---- properties : ここから ----
        // フォント情報
        public UIFont PrintFont
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.s_fontButton.SetTitle(value.FamilyName + ": " + value.PointSize, UIControlState.Normal);
            }
        }

        // フォント色情報
        public UIColor AttributeColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.s_fontColor.BackgroundColor = value;
            }
        }

        // フォント指定 : ボールド
        public bool AttrIsBold
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.s_fontBoldButton.Selected = value;
            }
        }
        // フォント指定 : italic
        public bool AttrIsItaric
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.s_fontItalicButton.Selected = value;
            }
        }
        // フォント指定 : stroke out
        public int AttrStrokeOut
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only the value 1 selects the strike-out button; 0, 2 or any other value clears
                // it.
                this.s_fontStrokeButton.Selected = (value == 1) ? true : false;
            }
        }
        // フォント指定 : underline
        public int AttrUnderLinePtn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Patterns 1 and 2 both select the underline button, so the button cannot tell
                // them apart; 0 or 3 clears it.
                this.s_fontUnderLineButton.Selected = (value == 1 || value == 2) ? true : false;
            }
        }
        //---- properties : ここまで ----


        //---- private 処理 : ここから ----
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void terminate()
        {
            // Dismisses without animation and with no completion callback.
            this.DismissViewController(false, null);
        }
        //---- private 処理 : ここまで ----


        //---- public handlers : ここから ----
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void dialogOk(
            object sender,
            System.EventArgs e
        )
        {
            // OK and Cancel end the same way, dismissing the page without reading the controls.
            this.terminate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void dialogCancel(
            object sender,
            System.EventArgs e
        )
        {
            this.terminate();
        }
        //---- public handlers : ここまで ----
    }
}
