/*
 * Wraps a drop-down list in a ContentView and lets code in the same assembly subscribe to
 * AdjustParamChanged. Every constructor overload calls Initialize, so InitializeComponent runs
 * once per instance whichever overload is used. EId can be read from outside but only set inside
 * the class, while the other properties, including the private list, are write-only.
 */
#nullable enable
using System;
using Microsoft.Maui.Controls;
using LanveNor.Ui.Common;
using Microsoft.Maui.Controls.PlatformConfiguration;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Graphics;
using UIKit;
using LanveNor.Ui.iOS.Common;
using LanveNor.Common;

namespace LanveNor.Ui.Control
{
    public partial class DropDownlistCtrl : ContentView
    {
        #region Control strcture
        /// <summary>
        /// Private and write-only, so only this class can assign the list, and nothing can read it
        /// back through this member.
        /// </summary>
        private CtmDropDownlist? lst
        {
            set
            {
            }
        }

        internal event AdjustParamChangedEventHandler? AdjustParamChanged;
        #endregion

        #region Constructor & Destructor
        public DropDownlistCtrl()
        {
            Initialize();
        }
        /// <summary>
        /// The typed overloads call the same Initialize as the parameterless one, so their
        /// arguments add no separate construction path.
        /// </summary>
        public DropDownlistCtrl(TYPES type)
        {
            Initialize();
        }
        public DropDownlistCtrl(TYPES type, ECharIconSize size)
        {
            Initialize();
        }
        private void Initialize()
        {
            InitializeComponent();
        }
        public void OnHandlerChanged(object? sender, EventArgs e)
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
        /// nint is a native-sized integer whose width follows the process pointer size.
        /// </summary>
        public nint IntValue
        { 
            set
            {
            } 
        }
        /// <summary>
        /// Public get with private set: outside code can read the identifier, but only this class
        /// can change it.
        /// </summary>
        public EAdjustmentParameters EId { private set; get; }
        public EColorMode ColorModeOriginalValue
        {
            set
            {
            }
        }
        public EWhiteBalancePreset WhiteBalanceOriginalValue
        {
            set
            {
            }
        }
        #endregion
        #region Event Handler

        private void HandleSelectionChanged(object? sender, EventArgs e)
        {
        }

        /// <summary>
        /// Its single object parameter fits the System.Threading.TimerCallback shape, so it can be
        /// passed to a Timer as its callback.
        /// </summary>
        private void timerDelayDisplayChange_Tick(Object sender)
        {
        }
        #endregion
        #region Public
        /// <summary>
        /// A method rather than a property, so callers switch the state with Enabled(true) or
        /// Enabled(false) and cannot read it back.
        /// </summary>
        public void Enabled(bool bEnabled)
        {
        }

        public void Zoom(float fDispRatio)
        {
        }
        #endregion
    }
}
