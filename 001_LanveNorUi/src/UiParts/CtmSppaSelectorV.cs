/*
 * Lays out the selector as a vertical column of G1, G2 and G3 buttons, with a text icon to the
 * right of each and the last-setting button hidden. Three image sets (large, middle, normal) are
 * loaded for each instance. eIconSize picks one through setControlPlacement(ECharIconSize), which
 * swaps the button and icon images and moves the icons beside the buttons. That overload is
 * separate from the base's parameterless setControlPlacement, which is not overridden here, so
 * toggling bLastSetting does not re-lay out this control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.UiParts
{
    /// <summary>
    /// 各画像処理部共通の画像区間を選択するUI
    /// </summary>
    public partial class CtmSppaSelectorV : CtmSppaSelectorBase
    {
        
        // 文字アイコンサイズごとの画像
        private Image imgRadioBackgroundL   = LanveNor.Properties.Resources.X150_G_Base;
        /// <summary>
        /// Each size has its own button background, selected mark and G1 to G3 text images.
        /// </summary>
        private Image imgRadioBackgroundM   = LanveNor.Properties.Resources.X125_G_Base;
        private Image imgRadioBackgroundS   = LanveNor.Properties.Resources.G_Base;
        private Image imgRadioSelectL       = LanveNor.Properties.Resources.X150_G_Active;
        private Image imgRadioSelectM       = LanveNor.Properties.Resources.X125_G_Active;
        private Image imgRadioSelectS       = LanveNor.Properties.Resources.G_Active;

        private Image imgG1L                = LanveNor.Properties.Resources.X150_G1_Str;
        private Image imgG1M                = LanveNor.Properties.Resources.X125_G1_Str;
        private Image imgG1S                = LanveNor.Properties.Resources.G1_Str;
        private Image imgG2L                = LanveNor.Properties.Resources.X150_G2_Str;
        private Image imgG2M                = LanveNor.Properties.Resources.X125_G2_Str;
        private Image imgG2S                = LanveNor.Properties.Resources.G2_Str;
        private Image imgG3L                = LanveNor.Properties.Resources.X150_G3_Str;
        private Image imgG3M                = LanveNor.Properties.Resources.X125_G3_Str;
        private Image imgG3S                = LanveNor.Properties.Resources.G3_Str;

        // 文字アイコンサイズ
        private ECharIconSize m_eIconSize;

        /// <summary>
        /// 文字アイコンサイズ
        /// </summary>
        public ECharIconSize eIconSize
        {
            get { return m_eIconSize; }
            set
            {
                m_eIconSize = value;

                // Every assignment re-runs placement, even when the value is unchanged.
                setControlPlacement(value);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CtmSppaSelectorV()
        {
            // The designer stacks chkG1, chkG2 and chkG3 at Y 2, 15 and 28, with the icons at X
            // 22; placement then adjusts from those positions, starting from the enum's default
            // size.
            InitializeComponent();
            setFormingPartOfUi();
            setControlPlacement(eIconSize);
        }

        protected override void WndProc(ref Message m)
        {
            // Same filter as the base override; messages that pass go to the base WndProc, which
            // checks them again before default handling.
            if (LanveNorUtility.isUiPartsUnavailableWMMsg(m.Msg) == true)
            {
                m.Result = (IntPtr)0;
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// コントロールの配置、サイズ
        /// </summary>
        /// <param name="eIconSize"></param>
        public void setControlPlacement(ECharIconSize eIconSize)
        {
            switch (eIconSize)
            {
                case ECharIconSize.E_CHARICON_SIZE_LARGE:
                    this.chkG1.CkbBackGroundImage   = this.imgRadioBackgroundL;
                    // Large and middle sizes resize each button to its background image; the
                    // normal size leaves Size as it is, so a button enlarged earlier keeps its
                    // larger size.
                    this.chkG1.Size                 = this.imgRadioBackgroundL.Size;
                    this.chkG2.CkbBackGroundImage   = this.imgRadioBackgroundL;
                    this.chkG2.Size                 = this.imgRadioBackgroundL.Size;
                    this.chkG3.CkbBackGroundImage   = this.imgRadioBackgroundL;
                    this.chkG3.Size                 = this.imgRadioBackgroundL.Size;
                    this.chkG1.SelectImage          = this.imgRadioSelectL;
                    this.chkG2.SelectImage          = this.imgRadioSelectL;
                    this.chkG3.SelectImage          = this.imgRadioSelectL;
                    // Icon X is the button image width plus a gap, measured from 0, which matches
                    // buttons that sit at X 0.
                    this.iconG1.BackgroundImage     = this.imgG1L;
                    this.iconG2.BackgroundImage     = this.imgG2L;
                    this.iconG3.BackgroundImage     = this.imgG3L;
                    
                    // position
                    this.iconG1.Location    = new Point(chkG1.CkbBackGroundImage.Width + 4, chkG1.Location.Y + 2);
                    // The Top shifts add to the current position, so they stack with earlier
                    // calls. From the designer layout, chkG2 moves from 15 to 19 and chkG3 from 28
                    // to 36. Each icon's Y is read after its button's shift, so the icon follows
                    // its button.
                    this.chkG2.Top          = this.chkG2.Top + 4;
                    this.iconG2.Location    = new Point(chkG2.CkbBackGroundImage.Width + 4, chkG2.Location.Y + 2);
                    this.chkG3.Top          = this.chkG3.Top + 4 * 2;
                    this.iconG3.Location    = new Point(chkG3.CkbBackGroundImage.Width + 4, chkG3.Location.Y + 2);

                    break;

                case ECharIconSize.E_CHARICON_SIZE_MID:
                    this.chkG1.CkbBackGroundImage   = this.imgRadioBackgroundM;
                    this.chkG1.Size                 = this.imgRadioBackgroundM.Size;
                    this.chkG2.CkbBackGroundImage   = this.imgRadioBackgroundM;
                    this.chkG2.Size                 = this.imgRadioBackgroundM.Size;
                    this.chkG3.CkbBackGroundImage   = this.imgRadioBackgroundM;
                    this.chkG3.Size                 = this.imgRadioBackgroundM.Size;
                    this.chkG1.SelectImage          = this.imgRadioSelectM;
                    this.chkG2.SelectImage          = this.imgRadioSelectM;
                    this.chkG3.SelectImage          = this.imgRadioSelectM;
                    this.iconG1.BackgroundImage     = this.imgG1M;
                    this.iconG2.BackgroundImage     = this.imgG2M;
                    this.iconG3.BackgroundImage     = this.imgG3M;
            
                    // position 
                    this.iconG1.Location    = new Point(chkG1.CkbBackGroundImage.Width + 2, chkG1.Location.Y);
                    // Middle size uses the same vertical shifts as large, but with a 2-pixel gap
                    // and no vertical offset for the icons.
                    this.chkG2.Top          = this.chkG2.Top + 4;
                    this.iconG2.Location    = new Point(chkG2.CkbBackGroundImage.Width + 2, chkG2.Location.Y);
                    this.chkG3.Top          = this.chkG3.Top + 4 * 2;
                    this.iconG3.Location    = new Point(chkG3.CkbBackGroundImage.Width + 2, chkG3.Location.Y);

                    break;

                case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                    this.chkG1.CkbBackGroundImage   = this.imgRadioBackgroundS;
                    this.chkG2.CkbBackGroundImage   = this.imgRadioBackgroundS;
                    this.chkG3.CkbBackGroundImage   = this.imgRadioBackgroundS;
                    this.chkG1.SelectImage          = this.imgRadioSelectS;
                    this.chkG2.SelectImage          = this.imgRadioSelectS;
                    this.chkG3.SelectImage          = this.imgRadioSelectS;
                    this.iconG1.BackgroundImage     = this.imgG1S;
                    this.iconG2.BackgroundImage     = this.imgG2S;
                    this.iconG3.BackgroundImage     = this.imgG3S;

                    // position
                    this.iconG1.Location    = new Point(chkG1.CkbBackGroundImage.Width + 1, chkG1.Location.Y + 1);
                    // Normal size keeps the button positions and places each icon 1 pixel right of
                    // and below its button image; for chkG1 at Y 2, iconG1 lands at Y 3.
                    this.iconG2.Location    = new Point(chkG2.CkbBackGroundImage.Width + 1, chkG2.Location.Y + 1);
                    this.iconG3.Location    = new Point(chkG3.CkbBackGroundImage.Width + 1, chkG3.Location.Y + 1);

                    break;

                // Any other size value leaves images and positions unchanged.
                default:
                    break;
            }

        }



        /// <summary>
        /// Hiding the button makes bLastSetting read false, and changeCheckStatus then leaves the
        /// button's Enabled state alone.
        /// </summary>
        private void setFormingPartOfUi()
        {
            //直前の設定ボタンは非表示
            this.chkLastSetting.Visible = false;
        }

    }
}
