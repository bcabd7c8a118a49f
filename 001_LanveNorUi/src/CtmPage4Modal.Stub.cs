using System;

using Common_MAUI;
using Microsoft.Maui.Controls;

#if WINDOWS
using MainProcess_MAUI;
#endif

namespace LanveNor.Ui
{
    public class CtmPage4Modal : ContentPage
    {
        public int retCode { get; set; }

        public CtmPage4Modal ( )
        {
        }

        public void CloseWindow ( )
        {
        }

		public void OnHandlerChanged ( object sender, EventArgs evt )
        {
        }
    }
}
