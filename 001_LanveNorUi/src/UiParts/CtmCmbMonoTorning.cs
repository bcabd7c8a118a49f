using System;
using LanveNor.Common;

namespace LanveNor.Ui.UiParts
{
    /// <summary>
    /// モノクロトーンプリセットのコンボボックス
    /// </summary>
    /// <remarks>
    /// NONE is always listed; the other presets of Const.MONOTONE_DISP_DATAS are listed when bit
    /// (preset - 1) of the camera's preset field is set. The gains of the user's own toning colour
    /// (USER) are kept here, so that choosing USER again brings them back.
    /// </remarks>
    public class CtmCmbMonoTorning : LanveNor.Ui.Control.CtmComboBox
    {
        private LanveNor.Common.EAdjustmentParameters m_Id;

        /// <summary>USERプリセットのゲイン(未設定はnull)</summary>
        private FColorFloat m_CustumParam = null;

        public LanveNor.Common.EAdjustmentParameters Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public CtmCmbMonoTorning()
        {
            AllLineDisp = true;
        }

        /// <summary>
        /// モノクロトーンプリセットアイテムの初期化
        /// </summary>
        /// <param name="preset">プリセットのビットフラグ</param>
        public void initTorningItems(ushort preset)
        {
            // The selection is kept by value across the rebuild.
            enMonochromeTorningPreset current = enMonochromeTorningPreset.NONE;
            if (SelectedItem != null)
            {
                current = CtmSelectedItemValue<enMonochromeTorningPreset>();
            }

            CtmRemove<enMonochromeTorningPreset>();
            foreach (Const.MonoTornDispData disp in Const.MONOTONE_DISP_DATAS)
            {
                if (disp.preset == enMonochromeTorningPreset.NONE || 0 < (preset & (1 << ((int)disp.preset - 1))))
                {
                    CtmAdd<enMonochromeTorningPreset>(disp.preset, disp.presetName);
                }
            }

            int sel = CtmGetSelectItem<enMonochromeTorningPreset>(current);
            if (0 <= sel)
            {
                SelectedIndex = sel;
            }
            else if (0 < Items.Count)
            {
                SelectedIndex = 0;
            }
        }

        /// <summary>
        /// ユーザー設定のトーン(RGBゲイン)を保存
        /// </summary>
        public void setMonoTorningSettingCustumParam(FColorFloat color)
        {
            m_CustumParam = (color == null) ? null : new FColorFloat(color.R, color.G, color.B);
        }

        /// <summary>
        /// プリセットのユーザー設定トーンを返す。USER以外、または未設定はnull
        /// </summary>
        public FColorFloat getMonoTorningSettingParam(enMonochromeTorningPreset preset)
        {
            if (preset != enMonochromeTorningPreset.USER || m_CustumParam == null)
            {
                return null;
            }
            return new FColorFloat(m_CustumParam.R, m_CustumParam.G, m_CustumParam.B);
        }
    }
}
