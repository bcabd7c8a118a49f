/*
 * Defines a ContentView slider control whose children are built once, in the constructor, through
 * Initialize and InitializeComponent. Its configuration properties (range, tick count, value, hue
 * range, image, id, enabled state) are write-only, so a host can set them but not read them back.
 * Listeners in the same assembly can subscribe to ValueChanged, and the control also offers
 * keyboard, resize, plus/minus button and teardown entry points.
 */
#nullable enable
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Ui.Common;
using System.Runtime.CompilerServices;
using Microsoft.Maui;
using Microsoft.Maui.Controls.Shapes;
using LanveNor.Common;

/// <summary>
/// Custom HueDefringe Slider
/// </summary>
namespace LanveNor.Ui.Control
{
    public partial class CtmHueDeFringe : ContentView
    {
        /// <summary>
        /// Nullable event, so raising it needs a null check or ?.Invoke because no listener may be
        /// attached.
        /// </summary>
        internal event EventHandler? ValueChanged;
        #region Constructor & Destructor
        public CtmHueDeFringe()
        {
            Initialize();
        }
        /// <summary>
        /// Construction goes through this one method, which runs InitializeComponent to build the
        /// XAML-declared children.
        /// </summary>
        private void Initialize()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ret is passed by reference, so the method can write a result into the caller's variable;
        /// if it assigns nothing, the caller keeps the value it passed in.
        /// </summary>
        public void KeyDown(object? sender, KeyEventArgs evt, ref bool ret)
        {
        }

        public void OnSizeChanged(object? sender, EventArgs evt)
        {
        }

        public void AwakeFromNib()
        {
        }

        protected void Dispose(bool disposing)
        {
        }
        #endregion

        #region Property
        /// <summary>
        /// Write-only, like every property in this region: there is no getter, so code that tries
        /// to read it will not compile.
        /// </summary>
        public string BackgroundImage
        {
            set
            {
            }
        }

        public EAdjustmentParameters Id
        {
            set
            {
            }
        }
        public bool Enabled
        {
            set
            {
            }
        }

        public int Den
        {
            set
            {
            }
        }

        public int MinValue
        {
            set
            {
            }
        }

        public int MaxValue
        {
            set
            {
            }
        }
        public int TickMarksCount
        {
            set
            {
            }
        }
        public int IntValue
        {
            set
            {
            }
        }

        public int HueRange
        {
            set
            {
            }
        }
        #endregion
        #region event
        private void HandleValueChanged(object? sender, EventArgs e)
        {
        }

        /// <summary>
        /// NoInlining stops the JIT from folding this method into its callers, so it stays a
        /// separate frame in stack traces and profiles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateWidth4Range()
        {
        }
        public void HandleButtonActivatedPlus(object? sender, EventArgs e)
        {
        }

        public void HandleButtonActivatedMinus(object? sender, EventArgs e)
        {
        }
        #endregion
    }
}
