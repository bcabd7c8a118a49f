/*
 * A ContentView that calls InitializeComponent directly from its constructor and lets subscribers
 * in the same assembly listen to AdjustParamChanged. It also takes capability data and an on/off
 * switch for the correction from its host.
 */
#nullable enable
using System;
using Microsoft.Maui.Controls;
using LanveNor.Manager.ImageProcessingManager;


namespace LanveNor.Ui.Control
{
    public partial class HighlightCorrectCtrl : ContentView
    {
        internal event AdjustParamChangedEventHandler? AdjustParamChanged;
        #region Constructor & Destructor
        /// <summary>
        /// Unlike its sibling controls, this one skips the Initialize wrapper and builds its
        /// children here.
        /// </summary>
        public HighlightCorrectCtrl()
        {
            InitializeComponent();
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
        #endregion

        public void CapabilityData(ClassDllCapabilityData value)
        {
        }

        #region Event Handler
        private void HandleSliderValueChanged(object? sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// The enable state comes in as a method argument, and there is no property to read it
        /// back.
        /// </summary>
        public void setEnableHighlightCorrect(bool enable)
        {
        }
    }
}
