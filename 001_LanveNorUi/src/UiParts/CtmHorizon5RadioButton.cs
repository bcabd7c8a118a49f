/*
 * Shows a horizontal row of five custom radio buttons in a group box and reports the chosen index,
 * 0 to 4, through a palette-parameter callback keyed by Id. A click arrives through each button's
 * evtHandlerChangeValue. The handler stores the index in iSelectItemNo, whose setter re-syncs the
 * check marks, and then calls the batch callback if one is set, otherwise the single one.
 * setCheckFromKey moves the selection by an offset and routes through that same handler, so key
 * and mouse changes are reported the same way. Disabling swaps the background and clears every
 * check mark, and enabling restores them from the stored index.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.AdustPalette;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;

using LanveNor;

namespace LanveNor.Ui.UiParts
{
    /// <summary>
    /// UiPartsのタイプが、ラジオボタン5個の場合のコントロール。
    /// </summary>
    public class CtmHorizon5RadioButton : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 選択アイテム番号。
        /// </summary>
        private int m_iSelectItemNo = UInt16.MaxValue; // 選択中の番号 0-4

        /// <summary>
        /// 選択アイテム番号
        /// </summary>
        public int iSelectItemNo
        {
            get { return m_iSelectItemNo; }
            // The setter only updates which button is checked and never calls either callback, so
            // a value can be restored without being reported back. A value that matches no
            // button's usItemNo, such as the initial UInt16.MaxValue (65535), leaves all five
            // unchecked.
            set
            {
                m_iSelectItemNo = value;
                selectItemChanged(value);
            }
        }

        /// <summary>
        /// ＵＩのキー値
        /// </summary>
        private EAdjustmentParameters m_Id;

        /// <summary>
        /// 値変更時のコールバック
        /// </summary>
        cbClassPaletteParamChange m_CbPaletteParam = null;

        /// <summary>
        /// 値変更時のコールバック
        /// </summary>
        public cbClassPaletteParamChange CbPaletteParam
        {
            get { return m_CbPaletteParam; }
            set { m_CbPaletteParam = value; }
        }

        /// <summary>
        /// 値変更時のコールバック
        /// </summary>
        cbClassPaletteParamChangeBatch m_CbPaletteParamBatch = null;

        /// <summary>
        /// Batch variant of the change callback; when both are assigned, the change handler calls
        /// only this one.
        /// </summary>
        public cbClassPaletteParamChangeBatch CbPaletteParamBatch
        {
            get { return m_CbPaletteParamBatch; }
            set { m_CbPaletteParamBatch = value; }
        }

        /// <summary>
        /// ＵＩのキー値
        /// </summary>
        public EAdjustmentParameters Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        /// <summary>
        /// Write-only; shows or hides both end captions together.
        /// </summary>
        public bool ShowString
        {
            set { this.pictMoreStr.Visible = value; this.pictLessStr.Visible = value; }
        }

        #region Designer

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        //コントロール
        /// <summary>
        /// グループボックス（１）
        /// </summary>
        private LanveNor.Ui.Control.CtmGroupBox ctmGroupBox;
        /// <summary>
        /// ラジオボタン。
        /// </summary>
        private LanveNor.Ui.Control.CtmRadioButton rdbtn1;
        /// <summary>
        /// ラジオボタン。
        /// </summary>
        private LanveNor.Ui.Control.CtmRadioButton rdbtn5;
        /// <summary>
        /// ラジオボタン。
        /// </summary>
        private LanveNor.Ui.Control.CtmRadioButton rdbtn4;
        /// <summary>
        /// ラジオボタン。
        /// </summary>
        private LanveNor.Ui.Control.CtmRadioButton rdbtn3;
        /// <summary>
        /// ラジオボタン。
        /// </summary>
        private LanveNor.Ui.Control.CtmRadioButton rdbtn2;
        /// <summary>
        /// ラベル。
        /// </summary>
        public LanveNor.Ui.Control.CtmShadowLabel lblTitle;
        /// <summary>
        /// Caption images drawn at the left (x=5) and right (x=193) ends of the button row, as
        /// placed in InitializeComponent.
        /// </summary>
        private PictureBox pictLessStr;
        private System.Windows.Forms.PictureBox pictMoreStr;

        //---------------------------------アクセス---------------------------------

        /// <summary>
        /// タイトル文字。
        /// </summary>
        /// <remarks>
        /// このクラスがツールボックスに表示された時に、文字表示されるようにオーバーライドしている。
        /// </remarks>
        [
            Category("Behavior"),
            Description("Gets or sets Text"),
            Browsable(true),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        ]
        public override string Text
        {
            // Reads the label rather than base.Text, so the value returned is the title actually
            // shown; the setter writes both.
            get
            {
                return lblTitle.Text;
            }
            set
            {
                base.Text = value;
                lblTitle.Text = value;
            }
        }
        #endregion Designer

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public CtmHorizon5RadioButton()
        {
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();

            ShowString = true;

            // 背景画像
            this.ctmGroupBox.BackgroundImage = global::LanveNor.Properties.Resources.NR_Selecter_Pal;

            // コントロールのサイズを設定。
            this.ctmGroupBox.Size = this.ctmGroupBox.BackgroundImage.Size;

            // 各ラジオボタンのハンドラを登録
            foreach( LanveNor.Ui.Control.CtmRadioButton radioBtn in  ctmGroupBox.Controls )
            {
                // The foreach casts every child of the group box to CtmRadioButton, so the group
                // box must hold only radio buttons; InitializeComponent adds exactly the five.
                radioBtn.evtHandlerChangeValue += new CtmRadioButton.CtmRadioButtonEventHandler( this.CtmHorizon5RadioButton_evtHandlerChangeValue );
            }
            this.DoubleBuffered = true;

            SetStyle(ControlStyles.UserPaint, true);
            // WinForms rejects Color.Transparent as BackColor unless SupportsTransparentBackColor
            // is set, so these styles must come before the BackColor line.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.BackColor = Color.Transparent;
        }

        /// <summary>
        /// 値変更イベントハンドラ。
        /// </summary>
        /// <param name="sender">ラジオボタン。</param>
        /// <param name="e">選択番号。</param>
        private void CtmHorizon5RadioButton_evtHandlerChangeValue( object sender, CtmRadioButton.CtmRadioButtonEventArgs e )
        {
            // Exactly one callback fires per change: the batch one if set, otherwise the single
            // one. With neither set, iSelectItemNo is left unchanged.
            if (this.m_CbPaletteParamBatch != null)
            {
                AdjustChangeParam adjustChangeParam = new AdjustChangeParam();
                // The chained assignment puts the button's item number into both the message and
                // iSelectItemNo. The setter then checks that button and unchecks the other four
                // before the callback runs.
                iSelectItemNo = adjustChangeParam.usValue = e.usItemNo;
                this.CbPaletteParamBatch(this.Id, adjustChangeParam);
                // The parameter object is disposed as soon as the callback returns, so a callback
                // must not keep a reference to it.
                adjustChangeParam.Dispose();
            }
            else
            {
                if (this.CbPaletteParam != null)
                {
                    AdjustChangeParam adjustChangeParam = new AdjustChangeParam();
                    iSelectItemNo = adjustChangeParam.usValue = e.usItemNo;
                    this.CbPaletteParam(this.Id, adjustChangeParam);
                    adjustChangeParam.Dispose();
                }
            }
        }

        /// <summary>
        /// 選択アイテムを選択した時。
        /// </summary>
        /// <param name="iSelectNo">選択したラジオボタンの項目。</param>
        /// <returns>変更したラジオボタン。</returns>
        private LanveNor.Ui.Control.CtmRadioButton selectItemChanged( int iSelectNo )
        {
            // Stays null when no button carries the requested number, for example 65535.
            LanveNor.Ui.Control.CtmRadioButton targetRadioBtn = null;

            // ラジオボタン
            foreach( LanveNor.Ui.Control.CtmRadioButton radioBtn in  ctmGroupBox.Controls )
            {
                // Compares against each button's ushort usItemNo, which InitializeComponent sets
                // from 0 (rdbtn1) to 4 (rdbtn5).
                if( iSelectNo == radioBtn.usItemNo )
                {
                    // 指定位置の
                    radioBtn.Checked = true;
                    targetRadioBtn = radioBtn;
                }
                else
                {
                    // その他
                    radioBtn.Checked = false;
                }
            }

            // 対象オブジェクトを返す
            return targetRadioBtn;
        }

        /// <summary>
        /// Enabledプロパティ変更イベント。
        /// </summary>
        /// <param name="e">イベント引数。</param>
        protected override void OnEnabledChanged( EventArgs e )
        {
            bool newValue;
            this.lblTitle.Enabled = newValue = this.Enabled;
            if ( false == newValue )    // disable
            {
                this.ctmGroupBox.BackgroundImage = global::LanveNor.Properties.Resources.NR_Selecter_NonActive;

                foreach( var ctrl in this.ctmGroupBox.Controls )
                {
                    LanveNor.Ui.Control.CtmRadioButton radioBtn = ctrl as LanveNor.Ui.Control.CtmRadioButton;
                    if ( null == radioBtn )
                    {
                        continue;
                    }
                    // Clears each check mark but leaves m_iSelectItemNo untouched, so the enable
                    // branch can put the selection back.
                    radioBtn.Checked = newValue = false;
                    radioBtn.Enabled = newValue;
                }
            }
            else    // enable
            {
                this.ctmGroupBox.BackgroundImage = global::LanveNor.Properties.Resources.NR_Selecter_Pal;
                // ラジオボタン
                foreach( LanveNor.Ui.Control.CtmRadioButton radioBtn in  ctmGroupBox.Controls )
                {
                    // After every button is re-enabled, the stored index is reapplied below to
                    // restore the check mark cleared on disable.
                    radioBtn.Enabled = this.Enabled;
                }
                // チェックの切り替え
                this.selectItemChanged( this.m_iSelectItemNo );
            }
            // Runs last, so EnabledChanged listeners see the background and child buttons already
            // updated.
            base.OnEnabledChanged( e );
        }

        /// <summary>
        /// キーボードショートカットによるチェック切り替え。
        /// </summary>
        /// <param name="iX">移動量。</param>
        public void setCheckFromKey( int iX )
        {
            // Rejects a target outside 0 to Count-1 of the group box's five children. At index 4
            // with iX=1 the target 5 is refused; at index 0 with iX=-1 the target -1 is refused.
            // From the initial 65535, no small offset lands in range, so keys do nothing until a
            // selection exists.
            if ( this.m_iSelectItemNo + iX < 0 || this.ctmGroupBox.Controls.Count <= this.m_iSelectItemNo + iX )
            {
                return;
            }

            // 値入力ができない場合は何もしない
            if ( false == this.Enabled )
            {
                return;
            }
            // 選択値をチェック
            LanveNor.Ui.Control.CtmRadioButton radioBtn = this.selectItemChanged( this.m_iSelectItemNo += iX );

            // 値をセットする
            LanveNor.Ui.Control.CtmRadioButton.CtmRadioButtonEventArgs msg =new LanveNor.Ui.Control.CtmRadioButton.CtmRadioButtonEventArgs();
            // Builds the same arguments a click would send and passes them to the change handler,
            // so the callbacks fire. The += above has already moved m_iSelectItemNo, and the
            // handler sets it again to the same value.
            msg.bChecked = true;
            msg.usItemNo = radioBtn.usItemNo;
            this.CtmHorizon5RadioButton_evtHandlerChangeValue( radioBtn, msg );

        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtmHorizon5RadioButton));
            this.pictLessStr = new System.Windows.Forms.PictureBox();
            this.pictMoreStr = new System.Windows.Forms.PictureBox();
            this.ctmGroupBox = new LanveNor.Ui.Control.CtmGroupBox();
            this.rdbtn5 = new LanveNor.Ui.Control.CtmRadioButton();
            this.rdbtn4 = new LanveNor.Ui.Control.CtmRadioButton();
            this.rdbtn3 = new LanveNor.Ui.Control.CtmRadioButton();
            this.rdbtn2 = new LanveNor.Ui.Control.CtmRadioButton();
            this.rdbtn1 = new LanveNor.Ui.Control.CtmRadioButton();
            this.lblTitle = new LanveNor.Ui.Control.CtmShadowLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictLessStr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictMoreStr)).BeginInit();
            this.ctmGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictLessStr
            // 
            this.pictLessStr.Image = global::LanveNor.Properties.Resources.Less_Str;
            this.pictLessStr.Location = new System.Drawing.Point(5, 20);
            this.pictLessStr.Name = "pictLessStr";
            this.pictLessStr.Size = new System.Drawing.Size(22, 10);
            this.pictLessStr.TabIndex = 2;
            this.pictLessStr.TabStop = false;
            // 
            // pictMoreStr
            // 
            this.pictMoreStr.Image = global::LanveNor.Properties.Resources.More_Str;
            this.pictMoreStr.Location = new System.Drawing.Point(193, 20);
            this.pictMoreStr.Name = "pictMoreStr";
            this.pictMoreStr.Size = new System.Drawing.Size(26, 10);
            this.pictMoreStr.TabIndex = 2;
            this.pictMoreStr.TabStop = false;
            // 
            // ctmGroupBox
            // 
            this.ctmGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.ctmGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmGroupBox.BackgroundImage")));
            this.ctmGroupBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmGroupBox.Controls.Add(this.rdbtn5);
            this.ctmGroupBox.Controls.Add(this.rdbtn4);
            this.ctmGroupBox.Controls.Add(this.rdbtn3);
            this.ctmGroupBox.Controls.Add(this.rdbtn2);
            this.ctmGroupBox.Controls.Add(this.rdbtn1);
            this.ctmGroupBox.Location = new System.Drawing.Point(27, 16);
            this.ctmGroupBox.Name = "ctmGroupBox";
            this.ctmGroupBox.Size = new System.Drawing.Size(167, 24);
            this.ctmGroupBox.TabIndex = 0;
            // 
            // rdbtn5
            // 
            this.rdbtn5.BackColor = System.Drawing.Color.Transparent;
            this.rdbtn5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbtn5.bBackGroundImage = false;
            this.rdbtn5.Checked = false;
            this.rdbtn5.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbtn5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbtn5.Location = new System.Drawing.Point(148, 3);
            this.rdbtn5.Name = "rdbtn5";
            this.rdbtn5.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbtn5.SelectImage")));
            this.rdbtn5.Shadow = true;
            this.rdbtn5.Size = new System.Drawing.Size(14, 14);
            this.rdbtn5.TabIndex = 4;
            this.rdbtn5.TabStop = false;
            this.rdbtn5.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbtn5.usItemNo = ((ushort)(4));
            // 
            // rdbtn4
            // 
            this.rdbtn4.BackColor = System.Drawing.Color.Transparent;
            this.rdbtn4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbtn4.bBackGroundImage = false;
            this.rdbtn4.Checked = false;
            this.rdbtn4.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbtn4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbtn4.Location = new System.Drawing.Point(112, 3);
            this.rdbtn4.Name = "rdbtn4";
            this.rdbtn4.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbtn4.SelectImage")));
            this.rdbtn4.Shadow = true;
            this.rdbtn4.Size = new System.Drawing.Size(14, 14);
            this.rdbtn4.TabIndex = 3;
            this.rdbtn4.TabStop = false;
            this.rdbtn4.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbtn4.usItemNo = ((ushort)(3));
            // 
            // rdbtn3
            // 
            this.rdbtn3.BackColor = System.Drawing.Color.Transparent;
            this.rdbtn3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbtn3.bBackGroundImage = false;
            this.rdbtn3.Checked = false;
            this.rdbtn3.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbtn3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbtn3.Location = new System.Drawing.Point(76, 3);
            this.rdbtn3.Name = "rdbtn3";
            this.rdbtn3.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbtn3.SelectImage")));
            this.rdbtn3.Shadow = true;
            this.rdbtn3.Size = new System.Drawing.Size(14, 14);
            this.rdbtn3.TabIndex = 2;
            this.rdbtn3.TabStop = false;
            this.rdbtn3.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbtn3.usItemNo = ((ushort)(2));
            // 
            // rdbtn2
            // 
            this.rdbtn2.BackColor = System.Drawing.Color.Transparent;
            this.rdbtn2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbtn2.bBackGroundImage = false;
            this.rdbtn2.Checked = false;
            this.rdbtn2.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbtn2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbtn2.Location = new System.Drawing.Point(40, 3);
            this.rdbtn2.Name = "rdbtn2";
            this.rdbtn2.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbtn2.SelectImage")));
            this.rdbtn2.Shadow = true;
            this.rdbtn2.Size = new System.Drawing.Size(14, 14);
            this.rdbtn2.TabIndex = 1;
            this.rdbtn2.TabStop = false;
            this.rdbtn2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbtn2.usItemNo = ((ushort)(1));
            // 
            // rdbtn1
            // 
            this.rdbtn1.BackColor = System.Drawing.Color.Transparent;
            this.rdbtn1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbtn1.bBackGroundImage = false;
            this.rdbtn1.Checked = false;
            this.rdbtn1.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbtn1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbtn1.Location = new System.Drawing.Point(4, 4);
            this.rdbtn1.Name = "rdbtn1";
            this.rdbtn1.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbtn1.SelectImage")));
            this.rdbtn1.Shadow = true;
            this.rdbtn1.Size = new System.Drawing.Size(17, 19);
            this.rdbtn1.TabIndex = 0;
            this.rdbtn1.TabStop = false;
            this.rdbtn1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbtn1.usItemNo = ((ushort)(0));
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.fAlignment = 0F;
            this.lblTitle.Location = new System.Drawing.Point(26, 1);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Shadow = true;
            this.lblTitle.Size = new System.Drawing.Size(100, 15);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.TabStop = false;
            this.lblTitle.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblTitle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblTitle.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // CtmHorizon5RadioButton
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.pictMoreStr);
            this.Controls.Add(this.pictLessStr);
            this.Controls.Add(this.ctmGroupBox);
            this.Controls.Add(this.lblTitle);
            this.Name = "CtmHorizon5RadioButton";
            this.Size = new System.Drawing.Size(222, 49);
            ((System.ComponentModel.ISupportInitialize)(this.pictLessStr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictMoreStr)).EndInit();
            this.ctmGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
