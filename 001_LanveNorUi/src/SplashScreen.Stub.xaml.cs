/*
 * ContentPage for a splash screen, with its content declared in XAML and a handler-changed
 * callback.
 */
using System;
using System.CodeDom.Compiler;

using Foundation;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using UIKit;

using MainProcess_MAUI;
using Common_MAUI;
using Microsoft.Maui;

namespace LanveNor.Ui
{
    public partial class SplashScreen : ContentPage
    {
        public SplashScreen()
        {
            // The generated InitializeComponent must run before any XAML-named element is used.
            InitializeComponent();
        }

        private void OnHandlerChanged(object sender, EventArgs e)
        {
        }
    }
}
