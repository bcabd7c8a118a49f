/*
 * A ContentView that offers AdjustParamChanged to code in its assembly and takes a TYPES value, a
 * batch-display flag, capability data and an enable switch from its host. Its children are built
 * once, in the constructor, through Initialize and InitializeComponent.
 */
#nullable enable
using Microsoft.Maui.Controls;
using LanveNor.Manager.ImageProcessingManager;
using System;

namespace LanveNor.Ui.Control
{
    public partial class GhostCtrl : ContentView
    {
        #region control structure
        internal event AdjustParamChangedEventHandler? AdjustParamChanged;
        #endregion

        #region Constructor & Destructor
        public GhostCtrl()
        {
            Initialize();
        }
        private void Initialize()
        {
            InitializeComponent();
        }
        public void OnHandlerChanged(object? sender, EventArgs evt)
        {
        }

        /// <summary>
        /// Write-only: the host assigns a TYPES value, but there is no getter to read it back.
        /// </summary>
        public TYPES Type
        {
            set
            {
            }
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
        /// Write-only flag with no getter.
        /// </summary>
        public bool BatchDisplay
        {
            set
            {
            }
        }
        #endregion

        public void CapabilityData(ClassDllCapabilityData value)
        {
        }

        private void HandleStateChanged(object? sender, EventArgs e)
        {
        }

        /// <summary>
        /// The enable state arrives as a method argument, not as a property, so there is no way to
        /// read it back.
        /// </summary>
        public void setGccEnabled(bool enable)
        {
        }
    }
}
