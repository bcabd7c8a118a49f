/*
 * Presents seven radio buttons in a row as one selector for a single palette parameter. A click on
 * a button, or a key step through setCheckFromKey, passes the button's item number to the batch
 * callback if one is set, otherwise to the single callback, together with Id. The chosen number is
 * kept in m_iSelectItemNo and pushed onto the buttons by selectItemChanged. Disabling the control
 * clears every check mark but keeps that number, so enabling it again restores the same selection.
 */
using System;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.AdustPalette;

namespace LanveNor.Ui.UiParts
{
    #region 設計構想通り

    public partial class CtmHorizon7RadioButton : UserControl
    {
        //*** ここより下にメンバ変数を定義（メンバ定義エディタ管理外の領域）***//
        private int m_iSelectItemNo = 0xFFFF;
        private EAdjustmentParameters m_Id;
        private LanveNor.cbClassPaletteParamChange m_CbPaletteParam = null;
        private Forms.cbClassPaletteParamChangeBatch m_CbPaletteParamBatch = null;

        #region プロパティ

        public int iSelectItemNo
        {
            get
            {
                return m_iSelectItemNo;
            }
            set
            {
                m_iSelectItemNo = value;
                // Setting the value also updates the check marks at once, with the matching button
                // on and all others off.
                selectItemChanged(value);
            }
        }

        public LanveNor.cbClassPaletteParamChange CbPaletteParam
        {
            get { return m_CbPaletteParam; }
            set { m_CbPaletteParam = value; }
        }

        public Forms.cbClassPaletteParamChangeBatch CbPaletteParamBatch
        {
            get { return m_CbPaletteParamBatch; }
            set { m_CbPaletteParamBatch = value; }
        }

        public EAdjustmentParameters Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        /// <summary>
        /// スライダの端に出す、Lessとか、Moreとかの文字列の表示を行う、または非表示にする。
        /// </summary>
        public bool ShowString
        {
            set
            {
                pictMoreStr.Visible = value;
                pictLessStr.Visible = value;
            }
        }

        /// <summary>
        /// 背景に表示に表示するテキスト
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Gets or sets Text")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return this.lblTitle.Text;
            }
            set
            {
                // base.Text is kept in step with the label, but the getter always reads the label.
                base.Text = value;
                this.lblTitle.Text = value;
            }
        }
        #endregion

        public CtmHorizon7RadioButton()
            : base()
        {
            InitializeComponent();

            ShowString = true;
            // Swaps the designer's inactive background for the active one and sizes the group box
            // to that image.
            System.Drawing.Image selecterImg = global::LanveNor.Properties.Resources.RES_Selecter;
            this.ctmGroupBox.BackgroundImage = selecterImg;
            this.ctmGroupBox.Size = selecterImg.Size;

            // Each child of the group box is cast to CtmRadioButton, so adding any other kind of
            // control there throws when the control is created.
            foreach (CtmRadioButton rdbtn in this.ctmGroupBox.Controls)
            {
                rdbtn.evtHandlerChangeValue += new CtmRadioButton.CtmRadioButtonEventHandler(CtmHorizon7RadioButton_evtHandlerChangeValue);
            }

            //背景透過のためのおまじない！！！
            //このコントロール上にある背景フォームにDoubleBufferの設定を行わないと、上にイメージを表示しているコントロールがちらつきを起こす。
            //とりあえず、何か駄目っぽいので、背景がActiveな時のチラツキは無視する。
            DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            //再描画時、ボタンの背景透明されていない問題を解決する。
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            BackColor = System.Drawing.Color.Transparent; 
        }

        /// <summary>入力ポイント値の値が変更された時に呼ばれる。</summary>
        void CtmHorizon7RadioButton_evtHandlerChangeValue(object sender, CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            // The batch callback takes priority. If neither callback is set, the stored selection
            // is not updated here.
            if (CbPaletteParamBatch != null)
            {
                AdjustChangeParam p = new AdjustChangeParam();
                this.iSelectItemNo = p.usValue = e.usItemNo;
                this.CbPaletteParamBatch(Id, p);
                p.Dispose();
            }
            else if (CbPaletteParam != null)
            {
                AdjustChangeParam p = new AdjustChangeParam();
                this.iSelectItemNo = p.usValue = e.usItemNo;
                this.CbPaletteParam(Id, p);
                p.Dispose();
            }
        }

        /// <summary>指定した番号のボタンをoffにして、その番号にあるボタンを参照で返す</summary>
        private CtmRadioButton selectItemChanged(int iSelectNo)
        {
            // Stays null when no button carries iSelectNo, such as with the initial 0xFFFF.
            CtmRadioButton ctmRadioButton =null;
            foreach (CtmRadioButton rdbtn in this.ctmGroupBox.Controls)
            {
                if (iSelectNo == rdbtn.usItemNo)
                {
                    rdbtn.Checked = true;
                    ctmRadioButton = rdbtn;
                }
                else
                {
                    rdbtn.Checked = false;
                }
            }
            return ctmRadioButton;
        }

        //ユーザーコントロールが使用可能状態が変更された
	    protected override void OnEnabledChanged(EventArgs e)
	    {
            bool bEnabled;
            lblTitle.Enabled = bEnabled = this.Enabled;

		    if(!bEnabled)
		    {
                //非アクティブ
                this.ctmGroupBox.BackgroundImage = global::LanveNor.Properties.Resources.RES_Selecter_NonActive;

			    // Check marks are cleared while m_iSelectItemNo is left as it was, so the active
			    // branch below can restore it.
			    foreach(CtmRadioButton rdbtn in this.ctmGroupBox.Controls)
			    {
                    CtmRadioButton rdbtnWk = rdbtn;
                    rdbtn.Checked = false;
				    rdbtnWk.Enabled = bEnabled = false;
			    }
            }
		    else
		    {
                //アクティブ
                this.ctmGroupBox.BackgroundImage = global::LanveNor.Properties.Resources.RES_Selecter;

			    foreach(CtmRadioButton rdbtn in this.ctmGroupBox.Controls)
			    {
                    rdbtn.Enabled = Enabled;
			    }
                // For example, with 3 selected before disabling, re-enabling checks rdbtn4 again,
                // the button whose item number is 3.
                selectItemChanged(m_iSelectItemNo);
            }
            base.OnEnabledChanged(e);
	    }

        public void setCheckFromKey(int iX)
        {
            // Less、More を判定
            if (iX + m_iSelectItemNo < 0 || ctmGroupBox.Controls.Count <= iX + m_iSelectItemNo)
            {
                return;
            }

            if (!Enabled)
            {
                return;
            }

            // Stores the new number first, then sends it through the same path as a click so the
            // callbacks fire.
            CtmRadioButton ctmRadioButton = selectItemChanged(m_iSelectItemNo = m_iSelectItemNo + iX);
            CtmRadioButton.CtmRadioButtonEventArgs arg = new CtmRadioButton.CtmRadioButtonEventArgs();
            arg.bChecked = true;
            arg.usItemNo = ctmRadioButton.usItemNo;
            CtmHorizon7RadioButton_evtHandlerChangeValue(ctmRadioButton, arg);
        }
    }
    #endregion
}
