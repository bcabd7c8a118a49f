/*
 * Ambient light palette view that reports state changes through AdjustParamChanged.
 * HandleStateChanged raises the event with this control as sender and an
 * AdjustParamChangedEventArgs built from (0, 0), so subscribers learn that a change happened but
 * get no values from the control.
 */
using LanveNor.Manager.ImageProcessingManager;
using System;
using UIKit;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;

using LanveNor.Common;

using System.Dynamic;
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.Security.Cryptography.X509Certificates;

namespace LanveNor.Ui.Control
{
    /// @class    AmbientLightReductCtrl
    /// 
    /// @brief    AmbientLightReductCtrl for 環境光.
    public partial class AmbientLightReductCtrl : ContentView
    {
        /// <summary>
        /// The event is internal, so only code in this assembly can subscribe; with no subscribers,
        /// the raise in HandleStateChanged does nothing.
        /// </summary>
        internal event AdjustParamChangedEventHandler AdjustParamChanged;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AmbientLightReductCtrl()
        {
            InitializeComponent();
        }

        public void OnHandlerChanged(object sender, EventArgs evt)
        {
        }

        public LanveNor.Common.EAdjustmentParameters ChkId
        {
            set
            {
            }
        }

        #region Override
        /// <summary>
        /// XIB出し入れ
        /// </summary>
        public void AwakeFromNib()
        {
        }

        /// <summary>
        /// XIB出し入れ
        /// </summary>
        protected void Dispose(bool disposing)
        {
        }
        #endregion

        /// <summary>
        /// DLL能力データの設定
        /// </summary>
        public void CapabilityData(ClassDllCapabilityData value)
        {
        }
        #region UIEvent

        /// <summary>
        /// 状態変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleStateChanged(object sender, EventArgs e)
        {
            // The null-conditional call reads the delegate once, so a subscriber removed at the
            // same moment can't cause a NullReferenceException. The arguments are the constants 0
            // and 0 every time.
            this.AdjustParamChanged?.Invoke(this, new AdjustParamChangedEventArgs(0, 0));
        }

        /// <summary>
        /// スライダ変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleSliderValueChanged(object sender, EventArgs e)
        {
                
        }
        #endregion
    }
}
