/*
 * Provides a group selector with buttons G1 to G3 and an optional last-setting button, and keeps
 * one selected value in m_eSelectedGroup. All four buttons report clicks to one handler, which
 * stores the new group and raises ChangeSelectedSection only when the value changes. Setting
 * eSelectedGroup from code, or changing Enabled, only redraws the check marks through
 * changeCheckStatus. Layout is left to derived classes through setControlPlacement, which runs
 * again whenever the last-setting button is shown or hidden.
 */
using System;
using System.Windows.Forms;
using LanveNor.Ui.Control;
using LanveNor.Common;

namespace LanveNor.Ui.UiParts
{
    /// <summary>
    /// 各画像処理部共通のG1～G3選択ボタンUI
    /// このクラスを拡張して水平、垂直の実装を行っています。
    /// </summary>
    public partial class CtmSppaSelectorBase : UserControl
    {
        // メンバー
        private E_SPPA_SELECT_GROUP m_eSelectedGroup;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CtmSppaSelectorBase()
        {
            InitializeComponent();
            // The four buttons share one handler, which tells them apart by control name.
            chkG1.evtHandlerChangeValue += chk_evtHandlerChangeValue;
            chkG2.evtHandlerChangeValue += chk_evtHandlerChangeValue;
            chkG3.evtHandlerChangeValue += chk_evtHandlerChangeValue;
            chkLastSetting.evtHandlerChangeValue += chk_evtHandlerChangeValue;
        }

        /// <summary>
        /// 「直前画像」にするかの設定
        /// </summary>
        public bool bLastSetting
        {
            // Visibility stands in for the setting, so a hidden button reads as false. Setting the
            // value re-runs the derived layout, so the group buttons can move up or down.
            get { return chkLastSetting.Visible; }
            set
            {
                chkLastSetting.Visible = value;
                setControlPlacement();
            }
        }

        /// <summary>
        /// 選択されたグループ
        /// </summary>
        public E_SPPA_SELECT_GROUP eSelectedGroup
        {
            get { return m_eSelectedGroup; }
            set
            {
                m_eSelectedGroup = value;

                // Only redraws the buttons; ChangeSelectedSection is not raised for values set
                // from code.
                changeCheckStatus();
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Messages the utility flags are swallowed with a zero result and never reach the base
            // control.
            if (LanveNorUtility.isUiPartsUnavailableWMMsg(m.Msg) == true)
            {
                m.Result = (IntPtr)0;
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Enable変更ハンドラー
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            // Re-derives the check marks, so a disabled selector shows no button checked and
            // re-enabling restores the stored choice.
            changeCheckStatus();
        }

        /// <summary>
        /// チェックステータスと有効状態を切り替え
        /// </summary>
        private void changeCheckStatus()
        {
            //全て未チェック
            chkG1.Checked = false;
            chkG2.Checked = false;
            chkG3.Checked = false;
            chkLastSetting.Checked = false;
            //Enableの時はどれかチェック
            if (this.Enabled == true)
            {
                switch (m_eSelectedGroup)
                {
                    case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1:
                        chkG1.Checked = true; break;
                    case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2:
                        chkG2.Checked = true; break;
                    case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3:
                        chkG3.Checked = true; break;
                    // LAST_STG and any unlisted value check the last-setting button, even while it is
                    // hidden.
                    default:
                        chkLastSetting.Checked = true; break;
                }
            }
            // The last-setting button's Enabled follows this control only while the button is
            // visible; while hidden it keeps its earlier Enabled state.
            if (chkLastSetting.Visible == true)
            {
                chkLastSetting.Enabled = this.Enabled;
            }
            chkG1.Enabled = this.Enabled;
            chkG2.Enabled = this.Enabled;
            chkG3.Enabled = this.Enabled;
            this.Refresh();
        }

        /// <summary>
        /// Gのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void chk_evtHandlerChangeValue(object sender, CtmSppaGroupButton.CtmRadioButtonEventArgs e)
        {
            E_SPPA_SELECT_GROUP oldGroup = m_eSelectedGroup;

            // The sender is cast to CtmSppaGroupButton and matched by Name; a sender matching none
            // of the four leaves the selection unchanged.
            if (chkG1.Name == ((CtmSppaGroupButton)sender).Name)
            {
                m_eSelectedGroup = E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1;
            }
            else if (chkG2.Name == ((CtmSppaGroupButton)sender).Name)
            {
                m_eSelectedGroup = E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2;
            }
            else if (chkG3.Name == ((CtmSppaGroupButton)sender).Name)
            {
                m_eSelectedGroup = E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3;
            }
            else if (chkLastSetting.Name == ((CtmSppaGroupButton)sender).Name)
            {
                m_eSelectedGroup = E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG;
            }

            this.Refresh();

            // Clicking the already selected button raises no event: G2 to G2 is silent, while G2
            // to G3 raises ChangeSelectedSection(E_SPPA_GROUP_3).
            if (oldGroup != m_eSelectedGroup)
            {
                if (ChangeSelectedSection != null)
                {
                    ChangeSelectedSection(m_eSelectedGroup);
                }
            }

        }

        /// <summary>
        /// 表示位置を設定（派生クラスで実装）
        /// </summary>
        protected virtual void setControlPlacement()
        {
        }


        // Event
        public delegate void ChangeSelectedSectionHandler(E_SPPA_SELECT_GROUP eSelectedSection);
        /// <summary>
        /// Raised only from button clicks that change the selection, and carries the new group.
        /// </summary>
        public event ChangeSelectedSectionHandler ChangeSelectedSection;

    }
}
