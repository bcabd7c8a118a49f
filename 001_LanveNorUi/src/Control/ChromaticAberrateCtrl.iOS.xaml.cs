/*
 * Halo suppression palette view that keeps the current aberration switch in one enum field and
 * reports it through AdjustParamChanged. Two private setters update that field: one sets or clears
 * a single flag and leaves the others, while the other replaces the whole value with one flag or
 * E_ABERRATION_OFF. HandleStateChanged refreshes slider enabling, then sends the field as a ushort
 * under CHROMATIC_ABERRATION_SWITCH.
 */
using LanveNor.Manager.ImageProcessingManager;
using UIKit;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;

using LanveNor.Common;
using LanveNor.Ui.AdustPalette;

using System;
using System.Dynamic;
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.Security.Cryptography.X509Certificates;

namespace LanveNor.Ui.Control
{
    /// @class    ChromaticAberrateCtrl
    /// 
    /// @brief   ハロ抑制モード用パレットビューコントロール.
    public partial class ChromaticAberrateCtrl : ContentView
    {
        internal event AdjustParamChangedEventHandler AdjustParamChanged;

        /// <summary>
        /// Starts at the enum's zero value and changes only through the two setter methods below.
        /// </summary>
        private EColorAberrationSwitch m_eColorAberrationSwitch;

        /// <summary>
        /// ハロ抑制有効種類設定
        /// </summary>
        /// <param name="aberrationSwitch">トリミング, 調整　切替値</param>
        /// <param name="flg">有効フラグ(有効true, 無効false)</param>
        private void setColorAberrationSwitchModeSupportBoth(EColorAberrationSwitch aberrationSwitch, bool flg)
        {
            // With illustrative bits, a field of 01 and a switch of 10 give 11 when flg is true.
            // When flg is false, only the switch's bits are cleared, so 11 becomes 01.
            m_eColorAberrationSwitch = flg ? (m_eColorAberrationSwitch | aberrationSwitch) : (m_eColorAberrationSwitch & ~aberrationSwitch);
        }

        /// <summary>
        /// ハロ抑制有効種類設定
        /// </summary>
        /// <param name="aberrationSwitch">トリミング, 調整　切替値</param>
        /// <param name="flg">有効フラグ(有効true, 無効false)</param>
        private void setColorAberrationSwitchModeSupportSwitch(EColorAberrationSwitch aberrationSwitch, bool flg)
        {
            // Overwrites instead of combining: a field of 11 with a switch of 10 becomes 10 when
            // flg is true. When flg is false, it becomes E_ABERRATION_OFF whatever the switch is.
            m_eColorAberrationSwitch = flg ? aberrationSwitch : EColorAberrationSwitch.E_ABERRATION_OFF;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ChromaticAberrateCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
        }

        /// <summary>
        /// 色収差補正 スライダー更新
        /// </summary>
        private void updateAdjSliderAberrationBalance()
        {
        }

        public void OnHandlerChanged(object sender, EventArgs evt)
        {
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
        /// 一括加工が可視状態かどうか
        /// </summary>
        public bool BatchDisplay
        {
            set
            {
            }
        }

        /// <summary>
        /// DLL能力データの設定
        /// </summary>
        public void CapabilityData(ClassDllCapabilityData value)
        {
        }

        /// <summary>
        /// ハロ抑制
        /// </summary>
        private void updataSliderEnable()
        {

        }

        /// <summary>
        /// ハロ抑制 スライダー有効無効切替(色収差とハロ抑制　両方)
        /// </summary>
        private void updataSliderEnableSupportBoth()
        {
        }

        #region UIEvent
        /// <summary>
        /// 各コントローラ状態変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleStateChanged(object sender, EventArgs e)
        {
            // Slider enabling is refreshed before the change is reported.
            updataSliderEnable();

            // 加工モード＋成分
            AdjustChangeParam adjustChangeParam = new AdjustChangeParam();
            // The cast keeps the low 16 bits of the enum's underlying value, so the flags must fit
            // in a ushort to arrive intact.
            adjustChangeParam.usValue = (ushort)m_eColorAberrationSwitch;
            // The parameter ID goes in the first argument, where AmbientLightReductCtrl passes the
            // control itself; with no subscribers, nothing is sent.
            AdjustParamChanged?.Invoke(AdjustParamID.CHROMATIC_ABERRATION_SWITCH, adjustChangeParam);
        }

        /// <summary>
        /// 各パラメータ状態変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleSliderValueChanged(object sender, EventArgs e)
        {
                
        }
        #endregion
    }
}
