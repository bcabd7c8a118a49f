/*
 * A ContentView that publishes plus, minus and AdjustParamChanged events to its host and takes
 * capability data, picker-mode updates and batch-display or loupe-lock flags from it. Its children
 * are built once in the constructor through Initialize and InitializeComponent. The one call chain
 * in the code runs from UpdatedPickerMode to updataCheckState.
 */
#nullable enable
using System;
using Microsoft.Maui.Controls;
using LanveNor.Ui.Common;
using LanveNor.Manager.ImageProcessingManager;
using System.Runtime.CompilerServices;
using LanveNor.Common;

namespace LanveNor.Ui.Control
{
    public partial class FringeCorrectCtrl : ContentView
    {
        #region Control structure
        /// <summary>
        /// These two are public events despite their handler-like names, so a host subscribes to
        /// them with += instead of calling them.
        /// </summary>
        public event EventHandler? HandleButtonActivatedPlus;
        public event EventHandler? HandleButtonActivatedMinus;

        /// <summary>
        /// Internal, so only code in the same assembly can subscribe.
        /// </summary>
        internal event AdjustParamChangedEventHandler? AdjustParamChanged;
        #endregion

        #region Constructor & Destructor
        public FringeCorrectCtrl()
        {
            Initialize();
        }
        private void Initialize()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// ret is a ref parameter, so the method can hand a result back through the caller's
        /// variable.
        /// </summary>
        public void KeyDown(object? sender, KeyEventArgs evt, ref bool ret)
        {
        }
        public void OnHandlerChanged(object? sender, EventArgs evt)
        {
        }
        public void AwakeFromNib()
        {
        }

        protected void Dispose(bool disposing)
        {
        }

        public void HidePickerBtn()
        {
        }

        #region Property
        /// <summary>
        /// Write-only flag, as is LoupeLockActive below; neither has a getter.
        /// </summary>
        public bool BatchDisplay
        {
            set
            {
                
            }
        }
        public bool LoupeLockActive
        {
            set
            {
            }
        }
        #endregion
        /// <summary>
        /// NoInlining keeps this method as its own frame instead of letting the JIT merge it into
        /// callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void updatePickerBtn()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CapabilityData(ClassDllCapabilityData value)
        {
        }

        /// <summary>
        /// newMode is not passed on; the check state is refreshed by updataCheckState, which takes
        /// no arguments and so works only from the control's own state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdatedPickerMode(E_SELF_ADJ newMode)
        {
            updataCheckState();
        }

        private void updataCheckState()
        {
        }

        #region Event Handler
        private void HandleStateChanged(object? sender, EventArgs e)
        {
        }

        private void HandleHueValueChanged(object? sender, EventArgs e)
        {
        }

        private void HandleSliderValueChanged(object? sender, EventArgs e)
        {
        }

        private void HandlePickerActivated(object? sender, EventArgs e)
        {
        }

        private void HandleResetActivated(object? sender, EventArgs e)
        {
        }

        #endregion
    }
}
