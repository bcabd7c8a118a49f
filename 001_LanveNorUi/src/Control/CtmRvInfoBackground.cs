/*
 * A ContentView whose constructor, Initialize and IconSize have empty bodies, so apart from its
 * base view it adds only IsFlipped, which is fixed at true.
 */
using CoreGraphics;
using Microsoft.Maui.Controls.Handlers.Items;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Common.CtmParameter;
using LanveNor.Ui.View;
using UIKit;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LanveNor.Ui.Control
{
    public class CtmRvInfoBackground : ContentView
    {
        public CtmRvInfoBackground()
		{
        }

        private void Initialize()
        {
        }

        public void IconSize(ECharIconSize displaySize)
        {
        }

        /// <summary>
        /// 原点を左上にする
        /// </summary>
        public bool IsFlipped
        {
            // There is no setter, so the top-left origin cannot be switched off.
            get => true;
        }
    }
}
