/*
 * Stacks up to three docked dialogs vertically in one container: a first palette at the top, a
 * second palette in the middle and a guide at the bottom, with a 3-pixel splitter between shown
 * neighbours. Each Add method puts a dialog into its panel, and that panel's ControlAdded or
 * ControlRemoved handler shows or hides it and runs AdjustmentControl. AdjustmentControl picks the
 * splitters, picks the one panel that fills the leftover space, re-shares heights and pins each
 * dialog to its panel's corner. Resizing only re-shares heights. The Remove methods also collapse
 * the container to zero width and raise ChangeStatusDockingCtrl once no panel holds a visible
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Forms;

namespace LanveNor.Ui.Control
{
    public partial class CtmSpritControl : UserControl
    {
        public CtmSpritControl()
        {
            // The Resize handler is attached after InitializeComponent, so the designer's own size
            // settings do not run AdjustmentHeight.
            InitializeComponent();

            // サイズ変更イベントハンドラ
            this.Resize += new EventHandler(CtmSpritControl_Resize);
        }

        /// <summary>
        /// パレットリサイズイベント
        /// </summary>
        private void CtmSpritControl_Resize(object sender,EventArgs e)
        {
            // Only heights are re-shared on resize; splitter visibility and the Fill choice stay
            // as the last add or remove left them. Example: with three panels shown and the
            // control resized to 400 high, the top and bottom panels become 400 / 3 - 1 = 132 and
            // the middle Fill panel takes the rest.
            AdjustmentHeight();
        }

        /// <summary>
        /// コントロールの追加
        /// </summary>
        /// <param name="cPalett1"></param>
        public void AddPalett1(PaletteDialog1 cPalett1)
        {
            // Controls.Add raises pnlpalett1_ControlAdded at once, so the panel is shown and the
            // whole layout is recomputed before the next lines run; they then put the dialog back
            // at the panel's corner and turn off its own sizing, leaving its size to the Fill dock
            // it gets in AdjustmentHeight.
            pnlpalett1.Controls.Add(cPalett1);

            // 格納先のパネルサイズに合わせる
            cPalett1.Location = new System.Drawing.Point(0, 0);
            cPalett1.AutoSize = false;
            //パネルの再描画
            this.pnlpalett1.Refresh();
        }
        public void AddPalett2(PaletteDialog2 cPalett2)
        {
            // Same steps as AddPalett1, for the middle panel.
            pnlpalett2.Controls.Add(cPalett2);

            // 格納先のパネルサイズに合わせる
            cPalett2.Location = new System.Drawing.Point(0, 0);
            cPalett2.AutoSize = false;
            //パネルの再描画
            pnlpalett2.Refresh();
        }
        public void AddGuide(GuideDialog cGuide)
        {
            // Same steps as AddPalett1, for the bottom guide panel.
            pnlguide.Controls.Add(cGuide);

            // 格納先のパネルサイズに合わせる
            cGuide.Location = new System.Drawing.Point(0, 0);
            cGuide.AutoSize = false;
            //パネルの再描画
            cGuide.Refresh();
        }

        /// <summary>
        /// コントロールの削除
        /// </summary>
        public void RemovePalett1(System.Windows.Forms.Control cPalett1)
        {
            // Removal raises pnlpalett1_ControlRemoved, which hides the panel and lays out the
            // rest before CheckHideMyself decides whether the whole container should collapse.
            pnlpalett1.Controls.Remove(cPalett1);
            CheckHideMyself();
        }
        public void RemovePalett2(System.Windows.Forms.Control cPalett2)
        {
            pnlpalett2.Controls.Remove(cPalett2);
            CheckHideMyself();
        }
        public void RemoveGuide(System.Windows.Forms.Control cGuide)
        {
            pnlguide.Controls.Remove(cGuide);
            CheckHideMyself();
        }

        #region ステータスパネル
        /// <summary>
        /// コントロール追加・削除イベント
        /// </summary>
        private void pnlpalett1_ControlAdded(object sender,ControlEventArgs e)
        {
            // A panel is made visible only in its ControlAdded handler, so a shown panel has at
            // least one child when SetChildControlInfo reads Controls[0].
            pnlpalett1.Visible = true;
            //まずはコントロールの分割位置を確認します
            //コントロールの位置をセットして
            //調整するためのスプリッターをセットします
            AdjustmentControl();
        }
        private void pnlpalett2_ControlAdded(object sender,ControlEventArgs e)
        {
            pnlpalett2.Visible = true;
            //まずはコントロールの分割位置を確認します
            //コントロールの位置をセットして
            //調整するためのスプリッターをセットします
            AdjustmentControl();
        }
        private void pnlguide_ControlAdded(object sender,ControlEventArgs e)
        {
            pnlguide.Visible = true;
            //まずはコントロールの分割位置を確認します
            //コントロールの位置をセットして
            //調整するためのスプリッターをセットします
            AdjustmentControl();
        }
        private void pnlpalett1_ControlRemoved(object sender,ControlEventArgs e)
        {
            // Hiding comes first because SplitDisplay, SetFill and AdjustmentHeight all read
            // Visible, so this panel drops out of the new layout.
            pnlpalett1.Visible = false;
            AdjustmentControl();
        }
        private void pnlpalett2_ControlRemoved(object sender,ControlEventArgs e)
        {
            pnlpalett2.Visible = false;
            AdjustmentControl();
        }
        private void pnlguide_ControlRemoved(object sender,ControlEventArgs e)
        {
            pnlguide.Visible = false;
            AdjustmentControl();
        }
        #endregion

        /// <summary>
        /// コンパネドッキングコントロール調整
        /// </summary>
        private void AdjustmentControl()
        {
            #region 表示済みのパネルがある場合
            //分割箇所確認
            SplitDisplay();
            //最後処理
            SetFill();
            #endregion
            #region 高さの調整
            //フィルパネルに設定したコントロールは高さの調整が被ってしまうので調整箇所の前にFillを調整します
            AdjustmentHeight();
            #endregion
            #region 子コントロールの位置調整
            //子コントロールの位置調整
            SetChildControlInfo();
            #endregion
        }
        /// <summary>
        /// 分割箇所の設定
        /// </summary>
        private void SplitDisplay()
        {
            //スプリッター設定
            #region 1.2.Visibleに応じてスプリッター表示切替
            if (pnlpalett1.Visible == true)
            {
                // splitter12 is needed when the top panel and either lower panel are shown.
                // BringToFront moves it to the front of the z-order, which WinForms docks after
                // the controls behind it; SetFill then brings the Fill panel in front of it, so
                // the splitter docks just below the top panel and before the Fill panel.
                if (pnlpalett2.Visible == true || pnlguide.Visible == true)
                {
                    //スプリッターを表示する
                    splitter12.Visible = true;
                    //ドック設定
                    splitter12.Dock = System.Windows.Forms.DockStyle.Top;
                    //下のパネルを最前面へ
                    splitter12.BringToFront();
                }
                else
                {
                    //スプリッターを非表示にする
                    splitter12.Visible = false;
                }
            }
            else
            {
                //スプリッターを非表示にする
                splitter12.Visible = false;
            }
            #endregion

            #region 2.3.Visibleに応じてスプリッター表示切替
            // splitter23 is needed only when the middle and guide panels are both shown; with only
            // the top panel and the guide, splitter12 already sits between them.
            if (pnlpalett2.Visible == true)
            {
                if (pnlguide.Visible == true)
                {
                    //スプリッターを表示する
                    splitter23.Visible = true;
                    //ドック設定
                    splitter23.Dock = System.Windows.Forms.DockStyle.Bottom;
                    //下のパネルを最前面へ
                    splitter23.BringToFront();
                }
                else
                {
                    //スプリッターを非表示にする
                    splitter23.Visible = false;
                }
            }
            else
            {
                //スプリッターを非表示にする
                splitter23.Visible = false;
            }
            #endregion
        }
        /// <summary>
        /// Fillさせるパネルを設定する
        /// </summary>
        private void SetFill()
        {
            //bool変数に代入
            bool s1 = pnlpalett1.Visible;
            bool s2 = pnlpalett2.Visible;
            bool s3 = pnlguide.Visible;
            // Seven branches cover every mix with at least one panel shown; with none shown no
            // branch matches and the docks stay as they were. The Fill panel is brought to the
            // front after SplitDisplay's splitters so it is docked last and takes the space left
            // between the edge-docked panels and splitters.
            if(s1 == true && s2 == true && s3 == true)
            {
                //ガイドをBottomに設定・前面へ
                pnlguide.Dock = System.Windows.Forms.DockStyle.Bottom;
                //パネル1をコントロール上部へ配置
                pnlpalett1.Dock = System.Windows.Forms.DockStyle.Top;

                //最小化していない前面へ配置
                pnlpalett2.BringToFront();
                pnlpalett2.Dock = System.Windows.Forms.DockStyle.Fill;
            }
            if (s1 == true && s2 == true && s3 == false)
            {
                //パネル1をコントロール上部へ配置
                pnlpalett1.Dock = System.Windows.Forms.DockStyle.Top;
                pnlguide.Dock = System.Windows.Forms.DockStyle.None;

                //最小化していない前面へ配置
                pnlpalett2.BringToFront();
                pnlpalett2.Dock = System.Windows.Forms.DockStyle.Fill;
            }
            if (s1 == true && s2 == false && s3 == false)
            {
                //2と3は設定解除
                pnlpalett2.Dock = System.Windows.Forms.DockStyle.None;
                pnlguide.Dock = System.Windows.Forms.DockStyle.None;

                //最小化していない前面へ配置
                pnlpalett1.BringToFront();
                pnlpalett1.Dock = System.Windows.Forms.DockStyle.Fill;
            }
            // With only the top panel and the guide shown, the guide becomes the Fill panel below
            // the top one.
            if (s1 == true && s2 == false && s3 == true)
            {
                //パネル1をコントロール上部へ配置
                pnlpalett1.Dock = System.Windows.Forms.DockStyle.Top;
                pnlpalett2.Dock = System.Windows.Forms.DockStyle.None;

                //最小化していない前面へ配置
                pnlguide.BringToFront();
                pnlguide.Dock = System.Windows.Forms.DockStyle.Fill;
            }
            if (s1 == false && s2 == true && s3 == true)
            {
                pnlpalett1.Dock = System.Windows.Forms.DockStyle.None;
                //ガイドをBottomに設定・前面へ
                pnlguide.Dock = System.Windows.Forms.DockStyle.Bottom;

                //最小化していない前面へ配置
                pnlpalett2.BringToFront();
                pnlpalett2.Dock = System.Windows.Forms.DockStyle.Fill;
            }
            if (s1 == false && s2 == false && s3 == true)
            {
                //1と2は設定解除
                pnlpalett1.Dock = System.Windows.Forms.DockStyle.None;
                pnlpalett2.Dock = System.Windows.Forms.DockStyle.None;


                //最小化していない前面へ配置
                pnlguide.BringToFront();
                pnlguide.Dock = System.Windows.Forms.DockStyle.Fill;
            }
            if (s1 == false && s2 == true && s3 == false)
            {
                //1　3は設定解除
                pnlpalett1.Dock = System.Windows.Forms.DockStyle.None;
                pnlguide.Dock = System.Windows.Forms.DockStyle.None;

                //最小化していない前面へ配置
                pnlpalett2.BringToFront();
                pnlpalett2.Dock = System.Windows.Forms.DockStyle.Fill;
            }
        }
        /// <see cref="AdjustmentHeightAbi"/>
        /// <summary>
        /// コンテナ高さ調整
        /// </summary>
        public void AdjustmentHeight()
        {
            //スプリッターとパネル高さをここで加える
            //たす用変数
            int a = 0;
            int v = 0;
            // palist collects the visible panels from top to bottom; its count is the divisor in
            // the loop below.
            List<Panel> palist = new List<Panel>();
            if (pnlpalett1.Visible == true)
            {
                // A panel with no child is skipped, so Controls[0] is never read from an empty
                // collection.
                a += pnlpalett1.Height;
                v++;
                //2017.9.14追記 ダイアログが一つもなかった時のループを回避
                if (0 < pnlpalett1.Controls.Count)
                {
                    //2017.8.25,26 追記 パネル追加時にパネルにFillを設定するとずれるため、ここで高さ調整の前にセットする
                    pnlpalett1.Controls[0].Dock = System.Windows.Forms.DockStyle.Fill;
                }
                palist.Add(pnlpalett1);
            }
            if (pnlpalett2.Visible == true)
            {
                a += pnlpalett2.Height;
                v++;
                //2017.9.14追記 ダイアログが一つもなかった時のループを回避
                if (0 < pnlpalett2.Controls.Count)
                {
                    pnlpalett2.Controls[0].Dock = System.Windows.Forms.DockStyle.Fill;
                }
                palist.Add(pnlpalett2);
            }
            if (pnlguide.Visible == true)
            {
                a += pnlguide.Height;
                v++;
                if (0 < pnlguide.Controls.Count)
                {
                    pnlguide.Controls[0].Dock = System.Windows.Forms.DockStyle.Fill;
                }
                palist.Add(pnlguide);
            }
            if (splitter12.Visible == true)
            {
                //スプリッターを加算
                a += splitter12.Height;
            }
            if (splitter23.Visible == true)
            {
                //スプリッターを加算
                a += splitter23.Height;
            }

            // The Fill panel is skipped because docking sets its height, which is why SetFill must
            // run before this. Every other visible panel gets the control height divided by the
            // number of visible panels, minus 1. Example: 332 high with the top and middle panels
            // shown gives the top panel 332 / 2 - 1 = 165, and the middle Fill panel takes what
            // remains. With no visible panel the loop does not run, so there is no division by
            // zero.
            foreach (var item in palist)
            {
                if (item.Dock != DockStyle.Fill)
                {
                    // ドッキングコントロール全体の高さを等分割する
                    item.Height = this.Height / palist.Count - 1;
                }
            }
        }
        /// <summary>
        /// コンテナ高さ調整
        /// </summary>
        public void AdjustmentHeightAbi()
        {
            //スプリッターとパネル高さをここで加える
            //たす用変数
            int a = 0;
            // Unlike AdjustmentHeight, this changes nothing unless all three panels are shown and
            // their heights plus the shown splitters add up to more than the control's height;
            // only then is each panel set to a third of that total.
            int v = 0;
            List<Panel> palist = new List<Panel>();
            if (pnlpalett1.Visible == true)
            {
                a += pnlpalett1.Height;
                v++;
                palist.Add(pnlpalett1);
            }
            if (pnlpalett2.Visible == true)
            {
                a += pnlpalett2.Height;
                v++;
                palist.Add(pnlpalett2);
            }
            if (pnlguide.Visible == true)
            {
                a += pnlguide.Height;
                v++;
                palist.Add(pnlguide);
            }
            if (splitter12.Visible == true)
            {
                //スプリッターを加算
                a += splitter12.Height;
            }
            if (splitter23.Visible == true)
            {
                //スプリッターを加算
                a += splitter23.Height;
            }

            // スクロールのために表示領域以上のサイズに調整する。（ドッキングコントロール別）
            // パネルが3個の時はすべて等分するのではなく自動スクロールする。
            if (this.Height <a && v == 3)
            {
                // Example: panels of 108, 128 and 89 with both 3-pixel splitters give a = 331; in
                // a control 300 high each panel becomes 331 / 3 - 1 = 109.
                foreach (var item in palist)
                {
                    // 下に見切れない高さにします。
                    item.Height = a / palist.Count - 1;
                }
            }
        }
        /// <summary>
        /// 子コンポーネントの位置を再設定
        /// </summary>
        private void SetChildControlInfo()
        {
            // 格納先のパネルサイズに合わせる
            if (pnlpalett1.Visible == true)
            {
                // Puts each dialog back at its panel's top-left corner; panels are shown only on
                // add and hidden on any removal, so a shown panel here holds a child.
                pnlpalett1.Controls[0].Location = new System.Drawing.Point(0, 0);
            }

            if (pnlpalett2.Visible == true)
            {
                pnlpalett2.Controls[0].Location = new System.Drawing.Point(0, 0);
            }
            
            if (pnlguide.Visible == true)
            {
                pnlguide.Controls[0].Location = new System.Drawing.Point(0, 0);
            }
        }

        #region ステータスパネル
        /// <summary>
        /// パネル状況を確認して表示・非表示を選ぶ
        /// </summary>
        private void CheckHideMyself()
        {
            // Only the first child of each panel is checked, and it counts only if it is visible
            // itself; one such dialog keeps the container as it is.
            bool IsShow = false;

            if (0 < pnlpalett1.Controls.Count && pnlpalett1.Controls[0].Visible)
            {
                IsShow = true;
            }
            if (0 < pnlpalett2.Controls.Count && pnlpalett2.Controls[0].Visible)
            {
                IsShow = true;
            }
            if (0 < pnlguide.Controls.Count && pnlguide.Controls[0].Visible)
            {
                IsShow = true;
            }

            if (IsShow == false)
            {
                //非表示処理
                this.MinimumSize = new Size(0, 0);
                // MinimumSize is cleared first because WinForms would otherwise clamp Width to the
                // minimum and the container would not collapse.
                this.Width = 0;

                // 自分のステータスを変更するタイミングをセントラルウィンドウに通知する
                if (ChangeStatusDockingCtrl != null)
                {
                    // The event is raised only on this collapse path, with the container as
                    // sender, and only if a handler is attached.
                    ChangeStatusDockingCtrl(this);
                }

            }

        }
        #endregion

        /// <summary>
        ///  表示状態変更をセントラルウィンドウに通知する
        /// </summary>
        public event ChangeStatusDockingControl ChangeStatusDockingCtrl;
        // セントラルウィンドウにドッキングコントロールの表示状態変更を伝える
        public delegate void ChangeStatusDockingControl(object sender);
    }
}
