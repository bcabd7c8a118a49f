/*
 * A ContentView that publishes two internal events, KeyPointChanged and AdjustParamChanged, and
 * builds its children once through Initialize and InitializeComponent. It accepts mouse, key and
 * handler-change callbacks, capability data and a batch-display flag, and offers
 * EventKeyDownPointChange for directional key input. Id can be read from anywhere but set only
 * inside the class.
 */
#nullable enable
using System;
using Microsoft.Maui.Controls;
using LanveNor.Ui.Common;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Graphics;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Common;

namespace LanveNor.Ui.Control
{
    public partial class MonoColorMixerCtrl : ContentView
    {
        #region Control structure
        /// <summary>
        /// Both events are internal and nullable, so only same-assembly code can subscribe, and
        /// raising them needs a null check.
        /// </summary>
        internal event KeyPointChangeHandler? KeyPointChanged;

        internal event AdjustParamChangedEventHandler? AdjustParamChanged;
        #endregion

        #region Constructor & Destructor
        public MonoColorMixerCtrl()
        {
            Initialize();
        }

        private void Initialize()
        {
            InitializeComponent();
        }

        public void MouseDown(object? sender, EventArgs evt)
        {
        }
        /// <summary>
        /// ret is passed by reference, so the method can report a result back into the caller's
        /// variable.
        /// </summary>
        public void KeyDown(object? sender, KeyEventArgs evt, ref bool ret)
        {
        }

        public void OnHandleChanged(object? sender, EventArgs evt)
        {
        }

        public void AwakeFromNib()
        {
        }

        protected void Dispose(bool disposing)
        {
        }
        #endregion

        #region private
        /// <summary>
        /// Write-only flag: there is no getter.
        /// </summary>
        public bool BatchDisplay
        {
             set
            {
            }
        }
        /// <summary>
        /// Public get with private set, so only this class can assign the identifier.
        /// </summary>
        public EAdjustmentParameters Id { private set; get; }

        #endregion

        #region public

        public void CapabilityData(ClassDllCapabilityData value)
        {
        }

        private void notify()
        {
        }
        #endregion

        private void HandleColorChanged(object? sender, EventArgs e)
        {
        }

        private void HandleButtonReset(object? sender, EventArgs e)
        {
        }

        public void updateShowHide()
        {
        }
        private void updateRGB()
        {
        }

        private void HandleRGBActivated(object? sender, EventArgs e)
        {
        }

        #region EventKeyDownPointChange
        /// <summary>
        /// keyDirection is typed by NSUtility.enumKeyDirection, so callers must pass one of that
        /// enum's values, together with the bKeyUp flag.
        /// </summary>
        public void EventKeyDownPointChange(NSUtility.enumKeyDirection keyDirection, bool bKeyUp)
        {
        }
        #endregion
    }
}
