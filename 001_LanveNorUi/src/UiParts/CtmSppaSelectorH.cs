/*
 * Lays out the selector as a horizontal row: the last-setting button on top when visible, with G1,
 * G2 and G3 side by side beneath it. The base designer layout runs first; then the G icons are
 * hidden and each button's margins are set before the first placement.
 */
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Common;

namespace LanveNor.Ui.UiParts
{
    public partial class CtmSppaSelectorH : CtmSppaSelectorBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CtmSppaSelectorH()
        {
            InitializeComponent();
            setFormingPartOfUi();
            setControlPlacement();
        }

        /// <summary>
        /// 表示位置を設定
        /// </summary>
        protected override void setControlPlacement()
        {
            int iPadding = 2;
            int iTop            = 0;

            // 直前の設定
            if (this.chkLastSetting.Visible == true)
            {
                chkLastSetting.Left = 0;
                // With the designer's height of 13 at Top 0, Bottom is 13 and the row starts at
                // 15; with the button hidden the row sits at 0.
                iTop = chkLastSetting.Bottom + iPadding;
            }

            chkG1.Location = new Point(0, iTop);
            chkG1.Text = StringTextEnums.E_STR_G1.ToString();

            // The hidden icons still act as spacers: iconG1 at X 28, width 17, puts chkG2 at 47,
            // and chkG3 starts at iconG2's right edge, 78 + 17 = 95.
            chkG2.Location = new Point(this.iconG1.Right + iPadding , iTop);
            chkG2.Text = StringTextEnums.E_STR_G2.ToString();

            chkG3.Location = new Point(this.iconG2.Right , iTop);
            chkG3.Text = StringTextEnums.E_STR_G3.ToString();

        }

        private void setFormingPartOfUi()
        {
            //アイコンは全て非表示
            this.iconG1.Visible = false;
            this.iconG2.Visible = false;
            this.iconG3.Visible = false;


            this.chkLastSetting.iUserMarginX = 1;
            this.chkLastSetting.iUserMarginY = 3;
            this.chkG1.iUserMarginX = 1;
            this.chkG1.iUserMarginY = 3;
            this.chkG2.iUserMarginX = 1;
            this.chkG2.iUserMarginY = 3;
            this.chkG3.iUserMarginX = 1;
            this.chkG3.iUserMarginY = 3;
        }

    }
}
