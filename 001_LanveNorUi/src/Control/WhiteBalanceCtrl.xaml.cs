/*
 * Drives a white balance panel: a preset drop-down, a colour temperature slider with minus and
 * plus step buttons, and a title label that shows the slider value through a format string.
 * Capability and adjustment data that arrive before the native view exists are copied, then
 * replayed by OnHandlerChanged, which places the drop-down and wires events through AwakeFromNib.
 * AdjustParams fills the list and slider while m_bInitialized is false, so its own selection
 * changes raise nothing. Later user changes raise AdjustParamChanged with Id for a preset, or with
 * IdTemprature for a slider value.
 */
using Foundation;
using UIKit;
using GameController;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui;
using LanveNor.Common;
using LanveNor.Ui.View;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Utilities;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Internals;
using System.Diagnostics.CodeAnalysis;
using static Microsoft.Maui.Controls.BindableObjectExtensions;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.ApplicationModel;
using CoreGraphics;

namespace LanveNor.Ui.Control
{
    // アドジャスパレット：色温度スライダー制御
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WhiteBalanceCtrl : ContentView
	{
		/// <summary>
		/// Created here, then added as a subview of AbsLayout's native view in OnHandlerChanged;
		/// its DataSource is replaced by AwakeFromNib and by every AdjustParams call.
		/// </summary>
		private CtmDropDownlist dropDnWhiteBalanceList = new CtmDropDownlist();
		private EAdjustmentParameters m_id = EAdjustmentParameters.White_balance;
        /// @brief ホワイトバランスIDプロパティ
        /// ホワイトバランスIDプロパティ
        /// @param なし
        /// @return m_id
        public EAdjustmentParameters Id
        {
            get { return this.m_id;}
            private set { this.m_id = value;}
		}

        private EAdjustmentParameters m_idTemprature = EAdjustmentParameters.White_balance_temperature;
        /// @brief ホワイトバランス温度IDプロパティ
        /// ホワイトバランス温度IDプロパティ
        /// @param なし
        /// @return m_idTemprature
        public EAdjustmentParameters IdTemprature
        {
            get { return this.m_idTemprature;}
            private set { this.m_idTemprature = value;}
		}

		/// <summary>
		/// Default slider range set by AwakeFromNib; CapabilityData can replace it.
		/// </summary>
		private const int temperatureMin = 2500;
		private const int temperatureMax = 10000;
		/// <summary>
		/// Delay timer started by HandleSelectionChanged; any earlier one is disposed before a new
		/// one is made, and it disposes itself on its first tick.
		/// </summary>
		private System.Threading.Timer m_Timer;

        private DropDownDataSource m_dataSource;

		/// <summary>
		/// Zero-based window index, -1 until usWindowID is set; checkIdx guards every use of it
		/// against nPrevWB.
		/// </summary>
		private int m_iWindowIdx = -1;
		public int usWindowID
		{
			set
			{
				// IDs count from one: window ID 1 maps to index 0, while ID 0 gives -1, which
				// checkIdx rejects.
				this.m_iWindowIdx = value - 1;
			}
		}

		/// <summary>
		/// Preset capability mask from CapabilityData, passed to each WhiteBalanaceDataSource built
		/// in AdjustParams.
		/// </summary>
		ushort m_usWhiteBalanceCapability;
		/// <summary>
		/// Preset that the value-0 item and the delayed timer selection resolve to; it also decides
		/// the custom flag for the list built in AdjustParams.
		/// </summary>
		private EWhiteBalancePreset m_eWhiteBalanceOriginalValue;
		public EWhiteBalancePreset WhiteBalanceOriginalValue
		{
			set
			{
				m_eWhiteBalanceOriginalValue = value;
			}
		}

		/// <summary>
		/// False while code itself changes the selection, so HandleSelectionChanged and
		/// NortifyAdjustSliderParam send nothing; it first becomes true at the end of AdjustParams.
		/// </summary>
		private bool m_bInitialized = false;

        private bool _bUseValueLabel = true;

        private string m_unitStr;
		/// <summary>
		/// Saved drop-down index for each window while the image is grayscale, where -1 means
		/// nothing is saved; sized to the review window count at construction.
		/// </summary>
		private int[] nPrevWB;

        internal event AdjustParamChangedEventHandler AdjustParamChanged;

        /// @brief スライダー有効/無効
        /// スライダー有効/無効
        public bool SliderEnabled
        {
        	get { return slider.Enabled; }
        	set
	        {
		        // Only a real change touches the buttons and title; the title turns white when
		        // enabled and gray when disabled.
		        if (slider.Enabled != value)
		        {
					slider.Enabled = value;
	                this.btnMinus.Enabled = value;
	                this.btnPlus.Enabled = value;
			        lblSliderTitle.IsEnabled = value;
					lblSliderTitle.TextColor = (lblSliderTitle.IsEnabled ? Colors.White : Colors.Gray);
					lblSliderTitle.FontSize = UIFont.SystemFontSize;
		        }
	        }
		}

        /// @brief スライダータイトル設定
        /// スライダータイトル設定
        /// @param なし
        /// @return なし
		public string Title
        {
        	set
	        {
                lblSliderTitle.Text = value;
	        }
        }

        private bool m_bSetting = false;
        /// @brief ViewUIの値参照切替
        /// ViewUIの値参照切替
        /// @param false:スライダー値取得　true:内部変数の値取得
        /// @return なし
        public bool setting
        {
        	get { return m_bSetting; }
        	set { m_bSetting = value; }
		}

        /// @brief ドロップダウンリストインデックスプロパティ
        /// ドロップダウンリストインデックスプロパティ
        /// @param なし
        /// @return なし
		public int DnListIndexValue
        {
        	get { return this.dropDnWhiteBalanceList.SelectedIndex; }
	        set
	        {
	            this.dropDnWhiteBalanceList.SelectItem(value);
		        this.UpdateValueLabel();
	        }
		}

        /// @brief 色温度値プロパティ
        /// 色温度値プロパティ
        /// @param なし
        /// @return なし
		public int SliderIntValue
        {
        	get { return (int)this.slider.Value; }
	        set
	        {
		        this.slider.Value = value;
        		this.UpdateValueLabel();
	        }
		}

        /// @brief ホワイトバランス温度値プロパティ
        /// ホワイトバランス温度値プロパティ
        /// @param なし
        /// @return なし
        public int SliderMinValue
        {
        	get { return (int)this.slider.MinValue; }
	        set
	        {
				if (this.slider.MinValue != value)
				{
			        this.slider.MinValue = value;
				}
	        }
		}

        /// @brief ホワイトバランス温度値プロパティ
        /// ホワイトバランス温度値プロパティ
        /// @param なし
        /// @return なし
        public int SliderMaxValue
        {
        	get { return (int)this.slider.MaxValue; }
	        set
	        {
				if (this.slider.MaxValue != value)
				{
			        this.slider.MaxValue = value;
				}
	        }
		}

        /// @brief ホワイトバランス温度値プロパティ
        /// ホワイトバランス温度値プロパティ
        /// @param なし
        /// @return なし
        public int SliderTickMarksCount
        {
	        set
	        {
				if (this.slider.TickMarksCount != value)
				{
			        this.slider.TickMarksCount = (int)value;
				}
	        }
		}
        
        /// @brief ホワイトバランス温度値プロパティ
        /// ホワイトバランス温度値プロパティ
        /// @param なし
        /// @return なし
        public bool bUseValueLabel
        {
	        // When false, UpdateValueLabel blanks the title instead of showing the value.
	        set
	        {
                _bUseValueLabel = value;
	        }
		}
        
        /// @brief m_dataSourceのインデックスが正常化のチェック
        /// m_dataSourceのインデックスが正常化のチェック
        /// @param なし
        /// @return boolを返し
		private bool checkIdx()
		{
			// True only for an index set through usWindowID that lies within the window count;
			// with 4 windows, IDs 1 to 4 pass.
			return 0<=m_iWindowIdx && m_iWindowIdx < this.nPrevWB.Length;
		}

        /// @brief m_dataSourceのインデックスクリア
        /// m_dataSourceのインデックスクリア
        /// @param なし
        /// @return なし
        public void clearPrevValue()
        {
			if (this.checkIdx())
			{
				this.nPrevWB[this.m_iWindowIdx] = -1;
			}
		}

        /// @brief ユーザーが選択した色温度のモードを取得・格納
        /// ユーザーが選択した色温度のモードを取得・格納
		private EmFilterMode m_eFilterMode;
		/// <summary>
		/// With an invalid window index, reads give FILTER_MODE_OFF and writes are dropped.
		/// </summary>
		public EmFilterMode eFilterMode
        {
	        get
	        {
				if (!this.checkIdx())
				{
					return EmFilterMode.FILTER_MODE_OFF;
				}
				return this.m_eFilterMode;
	        }
	        set
	        {
				if (this.checkIdx())
				{
					this.m_eFilterMode = value;
				}
	        }
        }

        /// @brief 前回のフィルターモードの値を取得・格納
		private EmFilterMode m_eLastFilterMode;
		/// <summary>
		/// Holds the mode seen at the end of the previous AdjustParams call, so IsCustomMode can
		/// compare old and new.
		/// </summary>
		public EmFilterMode eLastFilterMode
        {
	        get
	        {
				if (!this.checkIdx())
				{
					return EmFilterMode.FILTER_MODE_OFF;
				}
				return this.m_eLastFilterMode;
	        }
	        set
	        {
				if (this.checkIdx())
				{
					this.m_eLastFilterMode = value;
				}
	        }
        }

        /// @brief フィルターモードが変わった場合の判定（Springs16)
        /// フィルターモードが変わった場合の判定（Springs16)
        /// @param なし
        private bool IsCustomMode()
		{
			// Example: last OFF with current CUSTOM gives true; any other last mode with current
			// CUSTOM gives false, and so does any current mode other than CUSTOM.
			return (this.eLastFilterMode == EmFilterMode.FILTER_MODE_OFF || this.eLastFilterMode == EmFilterMode.FILTER_MODE_CUSTOM)
					&& this.eFilterMode == EmFilterMode.FILTER_MODE_CUSTOM;
		}

        /// @brief ハンドラ生成済みフラグ
        private bool bHandlerChanged = false;
        /// @brief ハンドラ生成前のキャパビリティデータ保存用インスタンス
        private ClassDllCapabilityData tmpCapaData;
        /// @brief 調整パラメタ保存用インスタンス
        private ClassAdjustmentParameters tmpAdjParam;

        /// @brief CapabilityData
        /// @param キャパビリティデータ
        public void CapabilityData(ClassDllCapabilityData value)
        {
	        // Before the handler exists, a copy is kept for OnHandlerChanged to replay and nothing
	        // is applied yet.
	        if (!this.bHandlerChanged)
	        {
		        this.tmpCapaData = new ClassDllCapabilityData();
		        value.Copy(ref this.tmpCapaData);
		        return;
	        }
	        // All-zero max, min and step leave the current range in place. Otherwise the tick
	        // count is (max - min) / step + 1, so 10000, 2500 and 100 give 76.
	        if (value.srWhiteBalanceTemperatureMax.slNum != 0 || value.srWhiteBalanceTemperatureMin.slNum != 0 || value.srWhiteBalanceTemperatureStep.slNum != 0)
	        {
		        this.slider.MaxValue = value.srWhiteBalanceTemperatureMax.slNum;
		        this.slider.MinValue = value.srWhiteBalanceTemperatureMin.slNum;
		        this.slider.TickMarksCount = (value.srWhiteBalanceTemperatureMax.slNum - value.srWhiteBalanceTemperatureMin.slNum) / value.srWhiteBalanceTemperatureStep.slNum + 1;
	        }
	        this.m_usWhiteBalanceCapability = value.usWhiteBalancePreset;
        }

        /// @brief AdjustParams
        /// @param パレット毎固有領域で使用
        /// @param データソース
        public bool AdjustParams(ClassAdjustmentParameters value)
	    {
	        // Same deferral as CapabilityData; the stored copy is applied later, and true is
	        // returned now.
	        if (!this.bHandlerChanged)
	        {
		        this.tmpAdjParam = new ClassAdjustmentParameters();
		        value.copy(ref this.tmpAdjParam);
		        return true;
	        }
	        this.SliderIntValue = value.srWhiteBalanceTemperature.slNum;

	        EAdjustmentParameters id = EAdjustmentParameters.White_balance;
			bool bCustom = (this.m_eWhiteBalanceOriginalValue==EWhiteBalancePreset.White_balance_original);
			// The list is rebuilt on each call from the capability mask; custom mode is on when
			// the original value is White_balance_original.
			this.m_dataSource = new WhiteBalanaceDataSource(WhiteBalanaceDataSource.SetType.Each, this.m_usWhiteBalanceCapability, bCustom,	m_eWhiteBalanceOriginalValue);
			this.dropDnWhiteBalanceList.DataSource = this.m_dataSource;
			
			id = EAdjustmentParameters.White_balance;
			// Enabled according to SetAdjustmentParameters.IsFieldPresentsOrg for White_balance;
			// the grayscale branch below can disable it again.
			this.dropDnWhiteBalanceList.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.White_balance);
			
			bool bUpdated = false;
			bool bUseDemoCustom = true;
			if (this.checkIdx())
			{
				// On the first grayscale call, while the saved slot is -1, the current index is
				// saved only in custom mode, then the item with value 1 is selected. The list
				// stays disabled for as long as the image is grayscale.
				if (value.eColorMode == EColorMode.COLOR_GRAYSCALE)
				{
					if (this.nPrevWB[this.m_iWindowIdx]==-1)
					{
						if (this.IsCustomMode())
						{
							this.nPrevWB[this.m_iWindowIdx] = dropDnWhiteBalanceList.SelectedIndex;
						}
						int idx = m_dataSource.IndexOfValue(1);
						if (0 <= idx && idx < this.dropDnWhiteBalanceList.Count)
						{
							this.dropDnWhiteBalanceList.SelectItem(idx);	// モノクロ
						}
					}
					this.dropDnWhiteBalanceList.Enabled = false;
					bUpdated = true;
				}
				else if (value.eColorMode != EColorMode.COLOR_GRAYSCALE && nPrevWB[this.m_iWindowIdx]!=-1 && this.IsCustomMode())
				{
					// Back in colour with a saved index in custom mode, the saved selection is
					// restored and its slot reset to -1.
					this.dropDnWhiteBalanceList.SelectItem(nPrevWB[this.m_iWindowIdx]);	// 退避値に戻る
	                this.clearPrevValue();
					bUseDemoCustom = false;	// 下でDemoCustomで上書きされないように
				}
			}
			// Notifications stay off while the preset from the parameters is selected, and come
			// back on at the end even when nothing was selected.
			this.m_bInitialized = false;
			if (this.dropDnWhiteBalanceList.Enabled && bUseDemoCustom)
			{
				int iValue = (int)value.eWhiteBalancePreset;
				// The preset is mapped to its list index; a value missing from the current list
				// gives an out-of-range index, which leaves the selection unchanged.
				int idx = this.m_dataSource.IndexOfValue(iValue);
				if (0 <= idx && idx < this.dropDnWhiteBalanceList.Count)
				{
					this.dropDnWhiteBalanceList.SelectItem(idx);
				}
				this.Id = id;
		        bUpdated = true;
			}
	 		m_bInitialized = true;
		
			// Records the mode for the next call's IsCustomMode check; the write is dropped when
			// the window index is invalid.
			this.eLastFilterMode = this.eFilterMode;
	        return bUpdated;
		}

        /// @brief constructor
        /// @param NSObject初期化
        public WhiteBalanceCtrl()
        {
	        InitializeComponent();

	        // One saved-index slot per review window, each starting at -1.
	        var ppInfo = MainProcess.getInstance().reviewWindowInfoManagement.reviewWindowInfoItemArray;
	        this.nPrevWB = new int[ppInfo.Length];
	        for (int i = 0; i < ppInfo.Length; i++)
	        {
		        this.nPrevWB[i] = -1;
	        }
	        this.m_nsobj = new WhiteBalanceCtrlNSObject(this);
        }

        /// @brief KeyDown
        /// @param キーコード情報提供
        public void KeyDown(object sender, KeyEventArgs evt, ref bool ret)
        {
	        // Arrow keys are handled only when NSUtility.IsNonKeyModifier accepts the modifier
	        // flags. ret is set true even if the step wrapper then does nothing because the slider
	        // is disabled.
	        if (!NSUtility.IsNonKeyModifier(evt.ModifierFlags))
	        {
		        return;
	        }
	        switch ((UIKeyboardHidUsage)evt.KeyCode)
	        {
	        case UIKeyboardHidUsage.KeyboardLeftArrow:
				this.HandleButtonActivatedMinus(null, null);
				ret = true;
		        break;
	        case UIKeyboardHidUsage.KeyboardRightArrow:
				this.HandleButtonActivatedPlus(null, null);
				ret = true;
		        break;
	        }
	        return;
        }

        public void OnKeyChangedHandler(GCKeyboardInput keyboard, GCControllerButtonInput key, nint keyCode, bool pressed)
        {
	        return;
        }
        
        /// @brief ハンドラ生成時処理
        /// @param ハンドラ変更通知
        public void OnHandlerChanged(object sender, EventArgs evt)
        {
	        // Places the drop-down at a fixed frame inside AbsLayout's platform view. AwakeFromNib
	        // runs before bHandlerChanged is set, so its first-time wiring block executes.
	        this.dropDnWhiteBalanceList.Frame = new CGRect(9, 6, 221, 26);
	        this.dropDnWhiteBalanceList.UpdateSize();
	        ((UIView)AbsLayout.Handler.PlatformView).AddSubview(this.dropDnWhiteBalanceList);
	        this.AwakeFromNib();
	        this.bHandlerChanged = true;
	        // The stored capability is replayed before the stored adjustment values, so the preset
	        // list and slider range are set first.
	        if (this.tmpCapaData != null)
	        {
		        this.CapabilityData(this.tmpCapaData);
	        }
	        if (this.tmpAdjParam != null)
	        {
		        this.AdjustParams(this.tmpAdjParam);
	        }
        }

        public void AwakeFromNib()
		{
			this.SetupButtonImage();

    		// The label format comes from resource text, with {0}K as the fallback;
    		// UpdateValueLabel fills {0} with the slider integer, so 6500 gives 6500K.
    		var stringText = Utility.GetStringTxt4Control("E_STR_ADJ_WB_KELVIN_LABEL");
			if (stringText != null)
			{
				this.m_unitStr = stringText.Text;
			}
		    else
		    {
				this.m_unitStr = "{0}K";
			}
			
			NSUtility.SetupResourceTxt(((UIView)AbsLayout.Handler.PlatformView).Subviews);

	        // Runs only while bHandlerChanged is still false, so a later call adds no second set
	        // of button and slider handlers.
	        if (!this.bHandlerChanged)
			{
				// allocate btnMinus
				this.btnMinus.Activated += HandleButtonActivated;
				this.btnMinus.AddKeyHandle(KeyDown);

				// allocate btnPlus
				this.btnPlus.Activated += HandleButtonActivated;
				this.btnPlus.AddKeyHandle(KeyDown);

				// allocate slider
				this.slider.BackgroundImage = "k_adjslider_pal.png";
				this.slider.KeyPressed += KeyDown;

				this.SliderMinValue = temperatureMin;
				this.SliderMaxValue = temperatureMax;
				// One tick per 100: (10000 - 2500) / 100 + 1 = 76 ticks, which makes each button
				// step 100.
				this.SliderTickMarksCount = (temperatureMax - temperatureMin) / 100 + 1;
				this._bUseValueLabel = true;
			}
			
    		// allocate dropDnWhiteBalanceList
			this.m_dataSource = new WhiteBalanaceDataSource();
			this.dropDnWhiteBalanceList.DataSource = this.m_dataSource;
			this.dropDnWhiteBalanceList.SelectionChanged += HandleSelectionChanged;

			// If CoalescedKeyboard is absent, no key-change handler is attached.
			this.m_gcKeyboard = GCKeyboard.CoalescedKeyboard?.KeyboardInput;
			if (this.m_gcKeyboard != null)
			{
				this.m_gcKeyboard.KeyChangedHandler += OnKeyChangedHandler;
			}
		}

		/// <summary>
		/// Detaches the button and selection handlers attached in AwakeFromNib.
		/// </summary>
		protected void Dispose (bool disposing)
		{
			this.btnMinus.Activated -= HandleButtonActivated;
			this.btnPlus.Activated -= HandleButtonActivated;
		    dropDnWhiteBalanceList.SelectionChanged -= HandleSelectionChanged;
		}

	    private WhiteBalanceCtrlNSObject m_nsobj;
	    private GCKeyboardInput m_gcKeyboard;

        /// @brief ボタンBG設定・表示
        private void SetupButtonImage()
        {
	        // Each button gets stay, rollover and click images through the app delegate.
	        var @delegate = UIApplication.SharedApplication.Delegate as AppDelegate;
	        @delegate.SetupButtonImage(this.btnMinus, "slider_minus_pal_stay.png", "slider_minus_pal_rollover.png", "slider_minus_pal_click.png", "");
			@delegate.SetupButtonImage(this.btnPlus, "slider_plus_pal_stay.png", "slider_plus_pal_rollover.png", "slider_plus_pal_click.png", "");
        }

        /// @brief コンボボックス表示を切り替える
        /// コンボボックス表示を切り替える
        private void HandleSelectionChanged(object sender, EventArgs e)
	    {
		    var myWhiteBalanceCombo = sender as CtmDropDownlist;
		    // Events go out only with a subscriber and after AdjustParams has finished; the slider
		    // state below is updated either way.
		    if (this.AdjustParamChanged != null && m_bInitialized)
		    {
			    var param = new AdjustChangeParam();
			    param.iValue = m_dataSource.ValueAt(myWhiteBalanceCombo.SelectedIndex);

				// Value 0 is not sent as it is: the selection moves to the original-value preset
				// with notifications off, and that item's value is sent instead. If that preset is
				// not listed, 0 is sent.
				if ((ushort)param.iValue == 0)	// カスタム（原稿）
				{
					int idx = m_dataSource.IndexOfValue((int)m_eWhiteBalanceOriginalValue);
					if (0 <= idx && idx < this.dropDnWhiteBalanceList.Count)
					{
						m_bInitialized = false;
					    myWhiteBalanceCombo.SelectItem(idx);
						param.iValue = m_dataSource.ValueAt(idx);
						m_bInitialized = true;
					}
				}
			    this.AdjustParamChanged.Invoke(Id, param);
		    }

		    // マニュアル（5500K...） of 色温度
            if ((ushort)m_dataSource.ValueAt(myWhiteBalanceCombo.SelectedIndex) == 11 )
            {
            	this.SliderEnabled = true;
		        this.lblSliderTitle.IsVisible = true;
            } 
            else
            {
            	this.SliderEnabled = false;
            	 this.lblSliderTitle.IsVisible = false;
			    if (this.m_eWhiteBalanceOriginalValue != EWhiteBalancePreset.WHITE_BALANCE_SELECT_OFF)
			    {
				    // When the selected item's text equals the original-value label, the selection
				    // moves to the original preset after 500 ms.
				    StringTxtData stringText = Utility.GetStringTxt4Control(StringTextEnums.E_STR_ADJ_WB_ORIGINAL_VALUE_LABEL.ToString());
				    if (stringText != null && m_dataSource.IndexOfItem(stringText.Text) == myWhiteBalanceCombo.SelectedIndex)
				    {
					    this.m_Timer?.Dispose();
					    this.m_Timer = new System.Threading.Timer((state) =>
					    {
						    this.timerDelayDisplayChange_Tick(sender);
					    }, null, 500, 500);
				    }
			    }
			}
	    }

        /// @brief Timerイベント実行メソッド
        /// Timerイベント実行メソッド
        /// @param sender イベント元オブジェクト
        private void timerDelayDisplayChange_Tick(object sender)
        {
			// Stopping and disposing on the first tick makes the 500 ms periodic timer fire once.
			if (m_Timer!=null)
			{
				m_Timer.Change(-1, -1);
				m_Timer.Dispose();
				m_Timer = null;
			}
			LanveNorUtility.Log("@@@ timer fired ", false);
			var targetObj = sender as CtmDropDownlist;
			var idx = m_dataSource.IndexOfValue((int)this.m_eWhiteBalanceOriginalValue);
			// Timer callbacks run on a thread-pool thread, so the selection change is posted to
			// the main thread.
			MainThread.BeginInvokeOnMainThread(()=>
			{
			    targetObj.SelectItem(idx);
			});
		}

        /// @brief値表示変更
        private void UpdateValueLabel()
        {
	        if (this._bUseValueLabel)
	        {
				// The value is truncated to int first, so 6500.7 with format {0}K shows 6500K.
				this.lblSliderTitle.Text = string.Format(this.m_unitStr, ((int)this.slider.Value).ToString());
		    }
		    else
		    {
				this.lblSliderTitle.Text = "";
			}
        }
        
        /// <summary>
        /// 微調整ボタンクリック時イベント
        /// </summary>
        private void HandleButtonActivated(object sender, EventArgs e)
        {
	        if (this.btnMinus == (sender))
	        {
		        // Step is the range divided by the number of tick intervals: (10000 - 2500) / (76
		        // - 1) = 100 with the defaults.
		        this.slider.Value -= (int)(this.slider.MaxValue - this.slider.MinValue) / (this.slider.TickMarksCount - 1);
	        }
	        else if (this.btnPlus == (sender))
	        {
		        this.slider.Value += (int)(this.slider.MaxValue - this.slider.MinValue) / (this.slider.TickMarksCount - 1);
	        }
	        this.UpdateValueLabel();
	        this.NortifyAdjustSliderParam();
	        this.slider.OwnMouseDown();
        }

        /// <summary>
        /// スライダーバー移動時イベント
        /// </summary>
        public void ValueChanged(object sender, EventArgs evt)
        {
	        this.UpdateValueLabel();
	        this.NortifyAdjustSliderParam();
        }

        /// @brief スライダー設定変更通知
        /// スライダー設定変更通知
        /// @param AdjustParamChangedにて設定通知交換
        private void NortifyAdjustSliderParam()
        {
	        // Sends the truncated slider value under IdTemprature, not Id.
	        if (this.AdjustParamChanged != null && m_bInitialized)
	        {
		        var param = new AdjustChangeParam();
		        param.iValue = (int)this.slider.Value;
		        this.AdjustParamChanged.Invoke(this.m_idTemprature, param);
	        }
        }

		private void HandleButtonActivatedPlus(object sender, EventArgs e)
		{
			// A disabled slider makes keyboard steps do nothing.
			if (this.SliderEnabled == false)
			{
				return;
			}
			this.HandleButtonActivated(this.btnPlus, e);
		}

		private void HandleButtonActivatedMinus(object sender, EventArgs e)
		{
			if (this.SliderEnabled == false)
			{
				return;
			}
			this.HandleButtonActivated(this.btnMinus, e);
		}
	}
}
