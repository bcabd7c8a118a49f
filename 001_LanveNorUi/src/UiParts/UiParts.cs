/*
 * Provides four WinForms controls for adjustment palettes and dialogs. The slider control and the
 * two combo boxes turn user input into an integer and send it with an Id to a palette callback,
 * which gets a new AdjustChangeParam that is disposed as soon as the call returns. The white
 * balance and color mode combo boxes build their items from bit masks tested against constant
 * display tables, add an extra trailing item, and send the selected enum value when the selection
 * changes. Both combo boxes cast their Parent to a specific panel type when the drop-down closes,
 * so they work only inside those panels. The dialog panel base can draw a two-line bottom border
 * and can tile a tab image across its width.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace LanveNor.Ui.UiParts
{
    public class CtmAdjustSlider : System.Windows.Forms.UserControl
{
		/// <summary>
		/// Passed as the first argument to either callback so the receiver can tell which parameter
		/// changed.
		/// </summary>
		private LanveNor.Common.EAdjustmentParameters m_Id;
		private LanveNor.cbClassPaletteParamChange m_CbPaletteParam;
		private LanveNor.Ui.Forms.cbClassPaletteParamChangeBatch m_CbPaletteParamBatch;
		/// <summary>
		/// Divisor for the displayed value; it is 0 until Den is assigned, and because the division
		/// is done in float a zero divisor does not throw.
		/// </summary>
		private int m_Den;
		private System.ComponentModel.IContainer components;
		public LanveNor.Ui.Control.CtmMultiSlider ctmMultiSlider;
		public LanveNor.Ui.Control.CtmShadowLabel lblAdjustTitle;
		private LanveNor.Ui.Control.CtmShadowLabel lblAdjustValue;
		public LanveNor.Common.EAdjustmentParameters Id
{
	get
{
	return m_Id;
	}
				set
{
	m_Id = value;
	}
	}

		public int Den
{
	get
{
	return m_Den;
	}
				set
{
	m_Den = value;
	// Refreshes the label right away so a new divisor shows without moving the slider, e.g. slider
	// value 5 with Den 10 shows "0.5".
	lblAdjustValue.Text = (((float)ctmMultiSlider.ctmSlider.Value / (float)m_Den)).ToString("0.0");
	Invalidate();
	}
	}
		protected override void OnEnabledChanged(System.EventArgs e)
{

			// When disabled, the numeric readout is hidden and the inner slider is disabled as
			// well.
			lblAdjustValue.Visible = this.Enabled;
			ctmMultiSlider.CtmMultSliderenabled = this.Enabled;
			Invalidate();
			base.OnEnabledChanged(e);
		}

		public LanveNor.cbClassPaletteParamChange CbPaletteParam {
			get { return m_CbPaletteParam; }
			set { m_CbPaletteParam = value; }
		}

		public LanveNor.Ui.Forms.cbClassPaletteParamChangeBatch CbPaletteParamBatch {
			get { return m_CbPaletteParamBatch; }
			set { m_CbPaletteParamBatch = value; }
		}

		/// <summary>
		/// Title text is stored in the title label; base.Text is also set so the inherited Text
		/// stays in step with the label.
		/// </summary>
		[System.ComponentModel.Category("Behavior")]
[System.ComponentModel.Description("Gets or sets Text")]
[System.ComponentModel.Browsable(true)]
[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]		public override string Text
{
	get
{
	return lblAdjustTitle.Text;
	}
				set
{
	base.Text = value;
	lblAdjustTitle.Text = value;
	}
	}

        /// <summary>
        /// Starts true; the setter below only pushes a change to the inner slider when the value
        /// actually differs.
        /// </summary>
        bool isDefaultTabOder = true;
		public CtmAdjustSlider()
{
			// コード生成の開始
			InitializeComponent();
			// コード生成の終了
			SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = System.Drawing.Color.Transparent;
			// The label is set directly to "0.0" because no ValueChanged is raised for the initial
			// value.
			ctmMultiSlider.ctmSlider.ValueChanged += new System.EventHandler(ctmSlider_ValueChanged);
			lblAdjustValue.Text = "0.0";
		}
		public bool IsDefaultTabOder
{
	set 
{ 
	// There is no getter, and assigning the current value again does nothing.
	if (isDefaultTabOder != value) 
	{ 
		isDefaultTabOder = value; 
		SetTabOrder();
	} 
	}
	}

		private void SetTabOrder()
{
			ctmMultiSlider.SetTabOrder(isDefaultTabOder);
		}
		/// <summary>
		/// The batch callback wins when both are set, and at most one callback is called; with
		/// neither set only the label is updated.
		/// </summary>
		private void ctmSlider_ValueChanged(object sender, System.EventArgs e)
{
			if (m_CbPaletteParamBatch != null) {
				LanveNor.Ui.AdustPalette.AdjustChangeParam cParam;
				cParam = new LanveNor.Ui.AdustPalette.AdjustChangeParam();
				cParam.iValue = ctmMultiSlider.ctmSlider.Value;
				CbPaletteParamBatch(Id,cParam);
				// The parameter object is disposed right after the call, so a callback must not
				// keep a reference to it.
				cParam.Dispose();
			} else if (m_CbPaletteParam != null)
{
				LanveNor.Ui.AdustPalette.AdjustChangeParam cParam;
				cParam = new LanveNor.Ui.AdustPalette.AdjustChangeParam();
				cParam.iValue = ctmMultiSlider.ctmSlider.Value;
				CbPaletteParam(Id,cParam);
				cParam.Dispose();
			}

			// With the designer range 0 to 10 and Den 10, a slider value of 7 shows "0.7".
			lblAdjustValue.Text = (((float)ctmMultiSlider.ctmSlider.Value / (float)m_Den)).ToString("0.0");
			Invalidate();
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
{
			if( disposing )
{
				if( components != null )
{
					components.Dispose();
					}
				}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		private void InitializeComponent() {
			this.lblAdjustValue = new LanveNor.Ui.Control.CtmShadowLabel();
			this.lblAdjustTitle = new LanveNor.Ui.Control.CtmShadowLabel();
			this.ctmMultiSlider = new LanveNor.Ui.Control.CtmMultiSlider();
			this.SuspendLayout();
			// 
			// lblAdjustValue
			// 
			this.lblAdjustValue.BackColor = System.Drawing.Color.Transparent;
			this.lblAdjustValue.Location = new System.Drawing.Point(176, 16);
			this.lblAdjustValue.Name = "lblAdjustValue";
			this.lblAdjustValue.Shadow = true;
			this.lblAdjustValue.Size = new System.Drawing.Size(30, 16);
			this.lblAdjustValue.TabStop = false;
			this.lblAdjustValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lblAdjustValue.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.lblAdjustValue.TextFont = new System.Drawing.Font("Verdana", 7f);
			// 
			// lblAdjustTitle
			// 
			this.lblAdjustTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblAdjustTitle.Location = new System.Drawing.Point(22, 0);
			this.lblAdjustTitle.Name = "lblAdjustTitle";
			this.lblAdjustTitle.Shadow = true;
			this.lblAdjustTitle.Size = new System.Drawing.Size(150, 16);
			this.lblAdjustTitle.TabStop = false;
			this.lblAdjustTitle.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.lblAdjustTitle.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.lblAdjustTitle.TextFont = new System.Drawing.Font("Verdana", 7f);
			// 
			// ctmMultiSlider
			// 
			this.ctmMultiSlider.BackColor = System.Drawing.Color.Transparent;
			this.ctmMultiSlider.CtmButtonLclickImage = global::LanveNor.Properties.Resources.Slider_Minus_Pal_click;
			this.ctmMultiSlider.CtmButtonLnonactive = global::LanveNor.Properties.Resources.Slider_Minus_Pal_NonActive;
			this.ctmMultiSlider.CtmButtonLrolloverImage = global::LanveNor.Properties.Resources.Slider_Minus_Pal_rollover;
			this.ctmMultiSlider.CtmButtonLstayImage = global::LanveNor.Properties.Resources.Slider_Minus_Pal_Stay;
			this.ctmMultiSlider.CtmButtonRclickImage = global::LanveNor.Properties.Resources.Slider_Plus_Pal_click;
			this.ctmMultiSlider.CtmButtonRnonactive = global::LanveNor.Properties.Resources.Slider_Plus_Pal_NonActive;
			this.ctmMultiSlider.CtmButtonRrolloverImage = global::LanveNor.Properties.Resources.Slider_Plus_Pal_rollover;
			this.ctmMultiSlider.CtmButtonRstayImage = global::LanveNor.Properties.Resources.Slider_Plus_Pal_Stay;
			this.ctmMultiSlider.CtmSliderBackimage = global::LanveNor.Properties.Resources.AdjSlider_Pal;
			this.ctmMultiSlider.Location = new System.Drawing.Point(0, 15);
			this.ctmMultiSlider.Name = "ctmMultiSlider";
			this.ctmMultiSlider.Size = new System.Drawing.Size(175, 19);
			this.ctmMultiSlider.SliderMax = 10;
			this.ctmMultiSlider.SliderMin = 0;
			this.ctmMultiSlider.SliderSideMargin = 0;
			this.ctmMultiSlider.SliderStep = 5;
			this.ctmMultiSlider.SliderValue = 0;
			this.ctmMultiSlider.TabIndex = 0;
			// 
			// CtmAdjustSlider
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.Controls.Add(this.ctmMultiSlider);
			this.Controls.Add(this.lblAdjustValue);
			this.Controls.Add(this.lblAdjustTitle);
			this.DoubleBuffered = true;
			this.Name = "CtmAdjustSlider";
			this.Size = new System.Drawing.Size(290, 63);
			this.ResumeLayout(false);
		}
		#	endregion
		#	endregion
	}
    public class CtmCmbWhiteBalance : LanveNor.Ui.Control.CtmComboBox
{
		private LanveNor.Common.EAdjustmentParameters m_Id;
		private LanveNor.Common.EWhiteBalancePreset m_eOriginalPreset;
		private System.ComponentModel.IContainer components;
		public LanveNor.Common.EAdjustmentParameters Id
{
	get
{
	return m_Id;
	}
				set
{
	m_Id = value;
	}
	}

		public LanveNor.Common.EWhiteBalancePreset eOriginalPreset
{
	get
{
	return m_eOriginalPreset;
	}
				set
{
	m_eOriginalPreset = value;
	}
	}

		public LanveNor.Common.EWhiteBalancePreset eCurrentValue {
			get { return m_eCurrentValue; }
			set { m_eCurrentValue = value; }
		}
		/// <summary>
		/// Starts at AUTO; iniWhiteBalancePresetItems falls back to AUTO when this value is no
		/// longer among the items.
		/// </summary>
		LanveNor.Common.EWhiteBalancePreset m_eCurrentValue = LanveNor.Common.EWhiteBalancePreset.E_WB_AUTO;

		public CtmCmbWhiteBalance()
{
			// コード生成の開始
			InitializeComponent();
			// コード生成の終了
			SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
			DropDownClosed += new System.EventHandler(this.OnDropDownClosed);
			AllLineDisp = true;
		}

		/// <summary>
		/// ホワイトバランスプリセットアイテムの初期化
		/// </summary>
		/// <param name="mode">アイテムのビットフラグ</param>
		public void iniWhiteBalancePresetItems( ushort mode )
{
			// A zero mask returns at once and leaves the existing items and the enabled state
			// unchanged.
			if( 0 >= mode )
{
				return;
			}

			// Old preset items are removed before the list is rebuilt, so calling this again does
			// not add duplicates.
			CtmRemove< LanveNor.Common.EWhiteBalancePreset >();

			// ホワイトバランスプリセットの最大値を取得
			ushort maxValue = (ushort)Enum.GetValues(typeof(LanveNor.Common.EWhiteBalancePreset))
				.Cast<LanveNor.Common.EWhiteBalancePreset>()
				.Max();

			//コンボボックスに追加
			foreach (LanveNor.Common.Const.WhiteBalanceDispData disp in LanveNor.Common.Const.WHITEBALANCE_DISP_DATAS)
			{
				// Table modes are 1-based bit positions: mode 3 tests mask 1<<2 = 4, so a mask of
				// 0x0005 accepts modes 1 and 3.
				ushort modeNum = (ushort)disp.mode;

				// indexは1オリジン
				if (1 <= modeNum)
				{
					if (0 < (mode & (1 << (modeNum - 1))))
			{
						LanveNor.Common.EWhiteBalancePreset enmValue = (LanveNor.Common.EWhiteBalancePreset)modeNum;
						string strDispName = disp.modeName;
						
						// The custom preset is listed only when the original preset is itself
						// custom; otherwise it is turned into UNKNOWN and skipped.
						if( enmValue == LanveNor.Common.EWhiteBalancePreset.E_WB_CUSTOM )
{
							// リミッターをカスタムプリセットにとった
							if( LanveNor.Common.EWhiteBalancePreset.E_WB_CUSTOM != m_eOriginalPreset )
{
								enmValue = LanveNor.Common.EWhiteBalancePreset.E_WB_UNKNOWN;
								strDispName = "";
							}
						}
						else if (enmValue == LanveNor.Common.EWhiteBalancePreset.E_WB_UNKNOWN || modeNum > maxValue)
						{
							// none または 無効値は除く
							enmValue = LanveNor.Common.EWhiteBalancePreset.E_WB_UNKNOWN;
							strDispName = "";
						}

						// Only accepted items are added; this method can set Enabled to true but
						// never sets it to false.
						if (enmValue != LanveNor.Common.EWhiteBalancePreset.E_WB_UNKNOWN)
						{
							CtmAdd(enmValue, strDispName);
							this.Enabled = true;	// サポートするものがあれば有効にする
						}
					}
				}
			}

			// サポートしているプリセットにアンディットされるオリジナルのプリセットを加える
			CtmAdd( m_eOriginalPreset, ((LanveNor.Common.StringTextEnums)117).ToString());	// オリジナル
			// The original-preset item was just appended last; if the current value is not in the
			// list, it is reset to AUTO and the first item is selected.
			int sel = CtmGetSelectItem(m_eCurrentValue);
			if (0 > sel)
			{
				// 現在値が一覧にない場合はAUTOに戻す
				m_eCurrentValue = LanveNor.Common.EWhiteBalancePreset.E_WB_AUTO;
				if (0 < Items.Count)
				{
					this.SelectedIndex = 0;
				}
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
{
			base.OnPaint(pe);
		}

		/// <summary>
		/// SelectedIndexが変更されたときに発生する
		/// </summary>
		protected void OnSelectedIndexChanged(Object sender, EventArgs e)
{
			// Choosing an UNKNOWN item moves the selection back to the original preset before the
			// current value is read.
			if (this.CtmSelectedItemValue<LanveNor.Common.EWhiteBalancePreset>() == LanveNor.Common.EWhiteBalancePreset.E_WB_UNKNOWN)
			{//未サポートのプリセットは元に戻す
				SelectedIndex = CtmGetSelectItem(m_eOriginalPreset);
			}
			m_eCurrentValue = this.CtmSelectedItemValue<LanveNor.Common.EWhiteBalancePreset>();
			// Unlike the slider, the single callback takes precedence over the batch callback
			// here.
			if (CbPaletteParam != null) {
				LanveNor.Ui.AdustPalette.AdjustChangeParam cParam;
				cParam = new LanveNor.Ui.AdustPalette.AdjustChangeParam();
				cParam.iValue = (int)this.CtmSelectedItemValue<LanveNor.Common.EWhiteBalancePreset>();
				CbPaletteParam( Id, cParam );
				cParam.Dispose();
			} else if (CbPaletteParamBatch!= null) {
				LanveNor.Ui.AdustPalette.AdjustChangeParam cParam;
				cParam = new LanveNor.Ui.AdustPalette.AdjustChangeParam();
				cParam.iValue = (int)this.CtmSelectedItemValue<LanveNor.Common.EWhiteBalancePreset>();
				CbPaletteParamBatch( Id, cParam );
				cParam.Dispose();
			}
		}
		protected void OnDropDownClosed(Object sender, EventArgs e)
{
			// Later in this handler the cast of Parent to WhiteBalancePanel throws if the control
			// sits in any other parent.
			Refresh();	// リストボックスを消した後のゴミが残っているようなので、コンボボックス全体にInvalidate設定
					// Parent（ＨＷＢパレット）全体にInvalidate設定するとカメラボタンのリプレイスが出るのでゴミが残る

			if( !((LanveNor.Ui.Forms.WhiteBalancePanel)this.Parent).m_batchSetting ) {
				// WBパレットでバッチ設定でない場合
				LanveNor.Manager.PreferenceManager.StringTxtData tData = LanveNor.Ui.Utilities.Utility.GetStringTxt4Control(((LanveNor.Common.StringTextEnums)117).ToString());
				
				// Outside batch mode, when the shown text matches the text for string 117 (the
				// label of the trailing original item), the UI thread pauses 500 ms before the
				// selection moves back to the original preset.
				if (tData != null && SelectedText == tData.Text)
{
					System.Threading.Thread.Sleep(500);
					SelectedIndex = this.CtmGetSelectItem<LanveNor.Common.EWhiteBalancePreset>(m_eOriginalPreset);
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
{
			if( disposing )
{
				if (components != null) 
{
					components.Dispose();
					}
				}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
    public class CtmCmbColorMode : LanveNor.Ui.Control.CtmComboBox
{

		private LanveNor.Common.EAdjustmentParameters m_Id;
		private LanveNor.Common.EColorMode m_eOriginalMode;

		/// <summary>
		/// Id used when sending the duotone value, separate from the mode Id.
		/// </summary>
		private LanveNor.Common.EAdjustmentParameters m_PresetId;
		private LanveNor.Common.EColorModeDuoTone m_eOriginalPreset;

		/// <summary>
		/// True only while the single callback handles the mode value, so that receiver can tell a
		/// mode-only change from the preset change sent just before it.
		/// </summary>
		public bool bModeChangeOnly = false;
		private System.ComponentModel.IContainer components;

		public LanveNor.Common.EAdjustmentParameters Id
{
	get
{
	return m_Id;
	}
				set
{
	m_Id = value;
	}
	}

		public LanveNor.Common.EAdjustmentParameters PresetId
{
	get
{
	return m_PresetId;
	}
				set
{
	m_PresetId = value;
	}
	}

		public LanveNor.Common.EColorModeDuoTone eOriginalDuoTone
{
	get
{
	return m_eOriginalPreset;
	}
				set
{
	m_eOriginalPreset = value;
	}
	}

		public LanveNor.Common.EColorMode eOriginalMode
{
	get
{
	return m_eOriginalMode;
	}
				set
{
	m_eOriginalMode = value;
	}
	}

		public CtmCmbColorMode()
{
			// コード生成の開始
			InitializeComponent();
			// コード生成の終了
			SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
			DropDownClosed += new System.EventHandler(this.OnDropDownClosed);
			AllLineDisp = true;
			// Stays disabled until initColorModeItems adds at least one supported mode.
			this.Enabled = false;
		}

		protected override void OnPaint(PaintEventArgs pe)
{
			base.OnPaint(pe);
		}

		/// <summary>
		/// SelectedIndexが変更されたときに発生する
		/// </summary>
		protected void OnSelectedIndexChanged(Object sender, EventArgs e)
{
			// Ignores selection changes while the list is empty, such as during a rebuild.
			if (0 >= Items.Count)
{
				return;
			}

			// An UNKNOWN selection selects the UNKNOWN item again and returns without sending any
			// callback.
			if (this.CtmSelectedItemValue<LanveNor.Common.EColorMode>() == LanveNor.Common.EColorMode.E_COLOR_MODE_UNKNOWN)
{//未サポートのモードは元に戻す
				SelectedIndex = this.CtmGetSelectItem<LanveNor.Common.EColorMode>(LanveNor.Common.EColorMode.E_COLOR_MODE_UNKNOWN);
				return;
			}

			// The preset is sent before the mode: the child duotone value for sepia, otherwise 0,
			// then the mode value under Id.
			if (CbPaletteParam != null) {
				LanveNor.Ui.AdustPalette.AdjustChangeParam cParam;
				if (this.CtmSelectedItemValue<LanveNor.Common.EColorMode>() == LanveNor.Common.EColorMode.E_COLOR_MODE_SEPIA)
				{//モノトーンを選んだときは、モノトーンカラーの値をセット
					cParam = new LanveNor.Ui.AdustPalette.AdjustChangeParam();
					// The duotone comes from the child combo created by InitializeChild when sepia
					// was added.
					cParam.iValue = (int)comboBoxChild.CtmSelectedItemValue<LanveNor.Common.EColorModeDuoTone>();
					CbPaletteParam(PresetId,cParam);
					cParam.Dispose();
				}
				else
				{
					cParam = new LanveNor.Ui.AdustPalette.AdjustChangeParam();
					cParam.iValue = 0;
					CbPaletteParam(PresetId,cParam);
					cParam.Dispose();
				}
				cParam = new LanveNor.Ui.AdustPalette.AdjustChangeParam();
				cParam.iValue = (int)this.CtmSelectedItemValue<LanveNor.Common.EColorMode>();
				bModeChangeOnly = true;
				CbPaletteParam(Id, cParam);
				bModeChangeOnly = false;
				cParam.Dispose();
			} else if (CbPaletteParamBatch!= null) {
				LanveNor.Ui.AdustPalette.AdjustChangeParam cParam;
				if (this.CtmSelectedItemValue<LanveNor.Common.EColorMode>() == LanveNor.Common.EColorMode.E_COLOR_MODE_SEPIA)
				{//モノトーンを選んだときは、モノトーンカラーの値をセット
					cParam = new LanveNor.Ui.AdustPalette.AdjustChangeParam();
					cParam.iValue = (int)comboBoxChild.CtmSelectedItemValue<LanveNor.Common.EColorModeDuoTone>();
					CbPaletteParamBatch(PresetId,cParam);
					cParam.Dispose();
				}
				else
				{
					cParam = new LanveNor.Ui.AdustPalette.AdjustChangeParam();
					cParam.iValue = 0;
					CbPaletteParamBatch(PresetId,cParam);
					cParam.Dispose();
				}
				cParam = new LanveNor.Ui.AdustPalette.AdjustChangeParam();
				cParam.iValue = (int)this.CtmSelectedItemValue<LanveNor.Common.EColorMode>();
				CbPaletteParamBatch( Id, cParam );
				cParam.Dispose();
			}
		}

		protected void OnDropDownClosed(Object sender, EventArgs e)
{
			Refresh();	// リストボックスを消した後のゴミが残っているようなので、コンボボックス全体にInvalidate設定
					// Parent（色味パレット）全体にInvalidate設定するとカメラボタンのリプレイスが出るのでゴミが残る
			
			if( !((LanveNor.Ui.Forms.ColorModePanel)this.Parent).m_batchSetting ) {
				// ColorModeパレットでバッチ設定でない場合
				LanveNor.Manager.PreferenceManager.StringTxtData tData;
				tData = LanveNor.Ui.Utilities.Utility.GetStringTxt4Control( ((LanveNor.Common.StringTextEnums)128).ToString());
				
				if (tData != null && SelectedText == tData.Text) 
{
					System.Threading.Thread.Sleep(500);
					SelectedIndex = this.CtmGetSelectItem<LanveNor.Common.EColorMode>(m_eOriginalMode);
				}
            }
			// A pending forced text is applied after a 500 ms pause and then cleared, so it is
			// used only once.
			if (!(string.IsNullOrEmpty(spText)))
{ // 複数バッチでモノトーンをやる際の強制指定
			  System.Threading.Thread.Sleep(500);
			  SelectedText = spText;
			  spText = "";
			}
		}
		/// <summary>
		/// Rebuilds the modes from the mode mask and, for sepia, the child duotone list from the
		/// preset mask.
		/// </summary>
		public void initColorModeItems(uint mode, ushort preset)
{
			CtmRemove<LanveNor.Common.EColorMode>();
			// ChildCmbの破棄用
			DisposeChild();
			// Clears the link between the child combo and a parent item until a sepia entry sets
			// it again.
			strChildKey = String.Empty;		// ChildCmbの関連付けサポートクリア
			nChildKey = -1;
			foreach (LanveNor.Common.Const.ColorModeDispData disp in LanveNor.Common.Const.COLORMODE_DISP_DATAS)
{
				// Same 1-based bit test as white balance: mode 2 tests mask 2, so a mask of 0x6
				// accepts modes 2 and 3.
				if (0 < ((long)mode & (1 << ((int)disp.mode - 1))))
{
					CtmAdd<LanveNor.Common.EColorMode>(disp.mode,disp.modeName);
					this.Enabled = true;	// サポートするものがあれば有効にする
					
					//モノトーンの場合
					if( disp.mode == LanveNor.Common.EColorMode.E_COLOR_MODE_SEPIA )
{
						//デュオトーン種類用のリストボックスを表示
						InitializeChild();

                        comboBoxChild.CtmRemove<LanveNor.Common.EColorModeDuoTone>();

                        //デュオトーン対応のプリセットをカメラボディのプリセット情報から追加
                        foreach (LanveNor.Common.Const.ColorModeDuoToneDispData duoTone in LanveNor.Common.Const.COLORMODE_DUOTONE_DISP_DATAS)
{
                              // Each duotone entry is listed only when its bit is set in the
                              // preset mask.
                              if (0 < (preset & (1 << (((int)duoTone.mode) - 1))))
{
                                comboBoxChild.CtmAdd<LanveNor.Common.EColorModeDuoTone>(duoTone.mode,duoTone.modeName);
						}
						}

					// The first duotone is preselected so the child combo always shows a value.
					comboBoxChild.SelectedIndex = 0;	// とりあえず一つは選択しておく
					strChildKey = disp.modeName;		// このコンボボックス向けのサポートを記録
					// Records the index of the sepia item just added, e.g. 2 when it is the third
					// item.
					nChildKey = Items.Count -1;		// 上のものが有効になるような指標情報を記録
					comboBoxChild.Enabled = true;		// とりあえず一つは表示
				}
			}
		}

			// The UNKNOWN item is appended last with the text of string 128, then the first item
			// is selected if any exist.
			CtmAdd<LanveNor.Common.EColorMode>( LanveNor.Common.EColorMode.E_COLOR_MODE_UNKNOWN, ((LanveNor.Common.StringTextEnums)128).ToString());	// オリジナル "未対応"
			if (0 < Items.Count)
			{
				this.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
{
			if( disposing )
{
				if (components != null) 
{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// CtmCmbColorMode
			// 
			this.AllLineDisp = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.Name = "CtmCmbColorMode";
			this.ResumeLayout(false);
		}
		#endregion
	}
    /// <summary>
    /// ダイアログ用のパネルベースクラス
    /// </summary>
    public class CtmDialogPanelBase : System.Windows.Forms.UserControl
{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// When true, OnPaint draws a two-pixel bottom border.
		/// </summary>
		public bool bEndLine { get; set; }
		public bool bRightLine { get; set; }
		/// <summary>
		/// When false, setBackgroundImageHorizontalFit does nothing.
		/// </summary>
		public bool bTab { get; set; }
		private LanveNor.Ui.Control.CtmShadowLabel lblTitle;

		public string Title
{
	get
{
	return lblTitle.Text;
	}
			set
{
	lblTitle.Text = value;
	}
	}

		/// <summary>
		/// Tile image that is repeated across the width when the panel is used as a tab.
		/// </summary>
		private System.Drawing.Image imgTab = LanveNor.Properties.Resources.Universal_Dialog_tag;

		public CtmDialogPanelBase()
{
			// コード生成の開始
			InitializeComponent();
			// コード生成の終了
			// ダブルバッファリング設定
			this.DoubleBuffered = true;
			// ボーダーラインは無し
			bEndLine = false;
			bRightLine = false;
			// タブあり
			bTab = true;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		}

		protected override void OnPaint(PaintEventArgs e)
{
			// Draws a dark line two pixels above the bottom edge and a lighter line on the bottom
			// pixel row, then lets the base paint.
			if( bEndLine )
{
				// エンドラインディスプレイ
				System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(27,27,27),1.0f);
				e.Graphics.DrawLine(pen, 0, this.Size.Height - 2, this.Size.Width, this.Size.Height - 2);
				pen.Dispose();
				System.Drawing.Pen pen2 = new System.Drawing.Pen(System.Drawing.Color.FromArgb(60,60,60),1.0f);
				e.Graphics.DrawLine(pen2, 0, this.Size.Height - 1, this.Size.Width, this.Size.Height - 1);
				pen2.Dispose();
			}
			base.OnPaint(e);
		}

		protected override void OnSizeChanged(EventArgs e)
{
			base.OnSizeChanged(e);
		}

		/// <summary>
		/// 背景のリソースイメージを横に埋めるように繰り返し貼り付けるように処理する
		/// </summary>
		public void setBackgroundImageHorizontalFit()
{
			// Needs an existing background image, because its height sets the height of the new
			// strip.
			if (!bTab || this.BackgroundImage == null)
{
				return;
			}
			this.BackgroundImageLayout = ImageLayout.None;
			// タブとして使われているのでイメージを繰り返し横に張り付ける
			System.Drawing.Bitmap ownerImage =
				new System.Drawing.Bitmap(this.Width, this.BackgroundImage.Height);
			System.Drawing.Graphics gp
				 = System.Drawing.Graphics.FromImage(ownerImage);
			// Tiles the image every imgTab.Width pixels: for width 444 and a tile 100 wide, copies
			// go at x = 0, 100, 200, 300 and 400, and the last one is clipped.
			for (int i = 0; i < ownerImage.Width; i += imgTab.Width)
{
				gp.DrawImage(imgTab, i, 0, imgTab.Width, imgTab.Height);
			}
			gp.Dispose();
			// The tiled bitmap replaces the background, and layout None keeps it unstretched at
			// the top left.
			this.BackgroundImage = ownerImage;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
{
			if( disposing )
{
				if (components != null) 
{
					components.Dispose();
				}
			}
			// The tab image is disposed on both dispose paths, not only when disposing is true.
			imgTab.Dispose();
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.lblTitle = new LanveNor.Ui.Control.CtmShadowLabel();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.Location = new System.Drawing.Point(6, 6);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Shadow = true;
			this.lblTitle.Size = new System.Drawing.Size(196, 17);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.lblTitle.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.lblTitle.TextFont = new System.Drawing.Font("Verdana", 7f);
			// 
			// CtmDialogPanelBase
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(44, 44, 44);
			this.Controls.Add(this.lblTitle);
			this.Name = "CtmDialogPanelBase";
			this.Size = new System.Drawing.Size(444, 148);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
