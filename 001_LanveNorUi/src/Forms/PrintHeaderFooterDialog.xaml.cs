/*
 * A header/footer print dialog built on InfoPrintDialogBase, driven through two write-only
 * properties. A caller writes the header or footer text into the txt control and sets a position,
 * which the setter maps onto one of six caption strings. Those captions are loaded from
 * application resources when the instance is built. AwakeFromNib runs InitializeComponent, which
 * creates the XAML controls such as txt, so it must run before TextHeadFoot is assigned.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Controls.Xaml;
using ObjCRuntime;
using LanveNor.Common;
using LanveNor.Ui.Resources;
using UIKit;


namespace LanveNor.Ui.Forms
{
    public partial class PrintHeaderFooterDialog:InfoPrintDialogBase
    {
        /// <summary>
        /// The six captions are read from resources once per instance, during field initialization,
        /// and are never reloaded afterwards.
        /// </summary>
        readonly string strPositionTopLeft = SApplication.LoadResourceTextString(PpResources.Strings.NoSpecified);
        readonly string strPositionTopCenter = SApplication.LoadResourceTextString(PpResources.Strings.MsgConvertingColor);
        readonly string strPositionTopRight = SApplication.LoadResourceTextString(PpResources.Strings.MsgPageOut);
        readonly string strPositionBottomLeft =SApplication.LoadResourceTextString(PpResources.Strings.MsgConvertingSat);
        readonly string strPositionBottomCenter =SApplication.LoadResourceTextString(PpResources.Strings.MsgMirroring);
        readonly string strPositionBottomRight =SApplication.LoadResourceTextString(PpResources.Strings.MsgNoWriteTitle);
        public string TextHeadFoot
        {
            // The text goes straight into txt and there is no getter, so the value lives only in
            // that control.
            set { txt.Text = value; }
        }
        public PrintDefine.HeaderFooterPosition Position
        {
            set
            {
                string str;
                // Each of the six HeaderFooterPosition values selects its own caption. Any other
                // value falls back to the top-left caption; for example, (HeaderFooterPosition)99
                // selects strPositionTopLeft.
                switch (value)
                {
                    case PrintDefine.HeaderFooterPosition.TopLeft:
                        str = strPositionTopLeft;
                        break;
                    case PrintDefine.HeaderFooterPosition.TopCenter:
                        str = strPositionTopCenter;
                        break;
                    case PrintDefine.HeaderFooterPosition.TopRight:
                        str = strPositionTopRight;
                        break;
                    case PrintDefine.HeaderFooterPosition.BottomLeft:
                        str = strPositionBottomLeft;
                        break;
                    case PrintDefine.HeaderFooterPosition.BottomCenter:
                        str = strPositionBottomCenter;
                        break;
                    case PrintDefine.HeaderFooterPosition.BottomRight:
                        str = strPositionBottomRight;
                        break;
                    default:
                        str = strPositionTopLeft;
                        break;
                }
            }
        }

        /// <summary>
        /// Until this runs, txt is not created and assigning TextHeadFoot would dereference a null
        /// control.
        /// </summary>
        public void AwakeFromNib()
        {
            InitializeComponent();
        }
        private void absLayout_HandlerChanged(object sender, EventArgs e)
        {
        }

        private void HandleBtnFontActivated(object sender, EventArgs e)
        {
        }
    }
}
