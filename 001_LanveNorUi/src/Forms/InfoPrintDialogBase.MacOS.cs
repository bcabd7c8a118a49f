/*
 * Modal font-and-attribute dialog for info printing that hands its state to a native font panel
 * through NSPrintInfo and reads the result back on close. The constructor stores the font, colour
 * and style flags. When a font is given, it packs the font name, point size and RGBA colour into a
 * DATA_FONT_AND_COLOR for InitPrintFont. ClickFontButton starts the native font setting above the
 * dialog's window. Both closing handlers first call terminate, which pulls the chosen name, size
 * and colour back into PrintFont and AttributeColor, then set retCode and close the window.
 */
using System;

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
    public class InfoPrintDialogBase : CtmPage4Modal
    {
        const int FONTSIZE_FIX = 10;
        /// <summary>
        /// Defaults to Verdana at size 10, but the constructor always overwrites it with its font
        /// argument, which may be null.
        /// </summary>
        UIFont m_PrintFont = UIFont.FromName("Verdana", FONTSIZE_FIX);
        
        public InfoPrintDialogBase(UIFont font, UIColor attributeColor,
                                   bool attrIsBold, bool attrIsItaric, int attrStrokeOut, int attrUnderLinePtn)
        {
            PrintFont = font;
            AttributeColor = attributeColor;
            AttrIsBold = attrIsBold;
            AttrIsItaric = attrIsItaric;
            AttrStrokeOut = attrStrokeOut;
            AttrUnderLinePtn = attrUnderLinePtn;

            // With a null font, InitPrintFont is not called at all.
            if(PrintFont != null)
            {
                var strFontName = new NSMutableString();
                strFontName.Append(new NSString(PrintFont.Name));

                nfloat r, g, b, a;
                AttributeColor.GetRGBA(out r, out g, out b, out a);

                DATA_FONT_AND_COLOR data = new DATA_FONT_AND_COLOR
                {
                    hNSMutableStringFontName = strFontName.Handle.Handle,
                    fontSize = PrintFont.PointSize,
                    attributeColorR = r, attributeColorG = g,
                    attributeColorB = b, attributeColorA = a,
                };
                NSPrintInfo.InitPrintFont(data);
            }
        }

        public void ClickFontButton()
        {
            // The level passed on is one above the dialog's window, but never below 8. A window at
            // level 3 gives 8 and one at level 20 gives 21; with no UIWindow the value stays 8.
            long iOtherLevel = 8;
            UIWindow? nsWnd = this.Window.Handler.PlatformView as UIWindow;
            if(nsWnd != null)
            {
                iOtherLevel = MacOSUtilsMgr.GetWindowLevel(nsWnd) + 1;
                if(iOtherLevel < 8)
                {
                    iOtherLevel = 8;
                }
            }
            NSPrintInfo.StartFontSetting(iOtherLevel);
        }

        public UIFont PrintFont
        {
            get
            {
                return m_PrintFont;
            }
            set
            {
                m_PrintFont = value;
            }
        }

        public UIColor AttributeColor
        {
            get;
            set;
        }

        public bool AttrIsBold
        {
            get;
            set;
        }

        public bool AttrIsItaric
        {
            get;
            set;
        }

        public int AttrStrokeOut
        {
            get;
            set;
        }

        public int AttrUnderLinePtn
        {
            get;
            set;
        }

        void terminate()
        {
            var strFontName = new NSMutableString();
            DATA_FONT_AND_COLOR data = new DATA_FONT_AND_COLOR
            {
                hNSMutableStringFontName = strFontName.Handle.Handle,
            };
            NSPrintInfo.TerminateFontSetting(ref data);
            m_PrintFont = UIFont.FromName(strFontName.ToString(), (nfloat)data.fontSize);
            AttributeColor = UIColor.FromRGBA((nfloat)data.attributeColorR, (nfloat)data.attributeColorG,
                                              (nfloat)data.attributeColorB, (nfloat)data.attributeColorA);
        }

        public void dialogOk(object sender,EventArgs e)
        {
            terminate();
            this.retCode = 0;
            CloseWindow();
        }

        public void dialogCancel(object sender, EventArgs e)
        {
            // terminate also runs on Cancel, so PrintFont and AttributeColor take the panel's
            // values whichever button closes the dialog. Only retCode (0 for OK, 1 for cancel)
            // tells the two apart.
            terminate();
            this.retCode = 1;
            CloseWindow();
        }
    }
}
