/*
 * Label that keeps a minimum height of 20 divided by the app-wide DisplayScaleFactorK property, so
 * a factor of 2.0 gives 10. The minimum is reapplied when its handler changes and on every size
 * change. Each size change also forces no-wrap text and a minimum width of 1.
 */
using Color = Microsoft.Maui.Graphics.Color;
using System;
using System.Runtime.CompilerServices;

namespace LanveNor.Ui.Control
    {
    public class CtmLabel : Label
        {
        public new String ToolTip { set { this.SetValue(ToolTipProperties.TextProperty, value); } }

        public CtmLabel()
            {
            // force minimum size
            this.HandlerChanged += OnHandlerChanged;
            this.SizeChanged += OnSizeChanged;
            }

        public void OnHandlerChanged(Object sender, EventArgs evt)
            {
            base.MinimumHeightRequest = 20 / (Double)Application.Current.Properties["DisplayScaleFactorK"];
            }

        public void OnSizeChanged(Object sender, EventArgs evt)
            {
            base.LineBreakMode = LineBreakMode.NoWrap;
            base.MinimumHeightRequest = 20 / (Double)Application.Current.Properties["DisplayScaleFactorK"];
            base.MinimumWidthRequest = 1;
            }
        }
    }
